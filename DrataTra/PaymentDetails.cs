/*
 * Plain mutable record for one payment line. It holds an amount, a fee, a code, texts, an active
 * flag, a kind, a parent link, nullable sequence, limit and offset values, and a selection flag
 * that neither constructor sets.
 */
using System;

namespace DrataTra {
	internal sealed class PaymentDetails {
		/// <summary>
		/// With the parameterless constructor, Id, Index, ParentId, Sequence and Limit start at -1
		/// and Offset starts null. The full constructor replaces all of them with its arguments,
		/// including null.
		/// </summary>
		internal int Id = -1;
		internal int? ParentId = -1;
		internal int Index = -1;
		internal int? Sequence = -1;
		internal int? Limit = -1;
		internal decimal Amount;
		internal decimal Fee;
		internal string Code;
		internal string Title;
		internal string Description;
		internal bool IsActive;
		internal int? Offset = null;
		/// <summary>
		/// Starts false with either constructor. It changes only through SetIsSelected or direct
		/// internal access.
		/// </summary>
		internal bool IsSelected;
		internal int Kind;

		public PaymentDetails() { }

		public PaymentDetails(int id, int? parentId, int index, int? sequence, decimal amount, decimal fee, string code, string title, string description, bool isActive, int? limit, int? offset, int kind) {
			Id = id;
			ParentId = parentId;
			Index = index;
			Sequence = sequence;
			Amount = amount;
			Fee = fee;
			Code = code;
			Title = title;
			Description = description;
			IsActive = isActive;
			Limit = limit;
			Offset = offset;
			Kind = kind;
		}

		public bool GetIsSelected() {
			return IsSelected;
		}

		public void SetIsSelected(bool value) {
			IsSelected = value;
		}

		public int GetKind() {
			return Kind;
		}

		public int? GetOffset() {
			return Offset;
		}

		public int GetId() {
			return Id;
		}

		public int GetIndex() {
			return Index;
		}

		public int? GetParentId() {
			return ParentId;
		}

		public int? GetSequence() {
			return Sequence;
		}

		public decimal GetAmount() {
			return Amount;
		}

		public decimal GetFee() {
			return Fee;
		}

		public string GetCode() {
			return Code;
		}

		public string GetTitle() {
			return Title;
		}

		public string GetDescription() {
			return Description;
		}

		public bool GetIsActive() {
			return IsActive;
		}

		public int? GetLimit() {
			return Limit;
		}
	}
}
