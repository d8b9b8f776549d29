/*
 * Holds one appointment record as internal fields with read accessors. GetIdentifier exposes Id as
 * the key the KeyedItem base uses.
 */
using System;

namespace DrataTra {
	public sealed class AppointmentRecord : KeyedItem {
		/// <summary>
		/// Type is -1 only when the parameterless constructor is used; the full constructor always
		/// overwrites it.
		/// </summary>
		internal int Type = -1;
		internal int? Count = null;
		internal DateTime? DueDate = null;
		internal int? Number = null;
		internal int Id;
		internal string Name;
		internal DateTime Date;
		internal bool IsPaid;
		internal string Notes;
		internal string Reference;
		internal string Code;
		internal string Comment;

		public AppointmentRecord() { }

		public AppointmentRecord(int id, string name, DateTime date, bool isPaid, int type, string notes, string reference, int? count, string code, DateTime? dueDate, int? number, string comment) {
			Id = id;
			Name = name;
			Date = date;
			IsPaid = isPaid;
			Type = type;
			Notes = notes;
			Reference = reference;
			Count = count;
			Code = code;
			DueDate = dueDate;
			Number = number;
			Comment = comment;
		}

		public int GetId() {
			return Id;
		}

		public bool GetIsPaid() {
			return IsPaid;
		}

		/// <summary>
		/// Declared with new, so it hides object.GetType: a call through an AppointmentRecord
		/// reference returns the int Type, while a call through object or KeyedItem still returns
		/// the runtime System.Type.
		/// </summary>
		public new int GetType() {
			return Type;
		}

		public string GetName() {
			return Name;
		}

		public DateTime GetDate() {
			return Date;
		}

		/// <summary>
		/// Date is the only field with a public setter; the other fields change only through
		/// internal field access.
		/// </summary>
		public void SetDate(DateTime value) {
			Date = value;
		}

		public string GetNotes() {
			return Notes;
		}

		public override int GetIdentifier() {
			return Id;
		}

		public string GetReference() {
			return Reference;
		}

		public int? GetCount() {
			return Count;
		}

		public string GetCode() {
			return Code;
		}

		public DateTime? GetDueDate() {
			return DueDate;
		}

		public int? GetNumber() {
			return Number;
		}

		public string GetComment() {
			return Comment;
		}
	}
}
