/*
 * Holds a pay direction lookup result: an optional direction id plus an integer direction,
 * converted to FMAPayDirection when asked. It exposes no data or parameters and reports the
 * Internal operation and scope.
 */
using System;

namespace DrataTra {
	internal sealed class PayDirectionResult3 : ResultBase {
		private int direction;
		private int? directionId = null;

		/// <summary>
		/// On this error path directionId stays null and direction stays 0.
		/// </summary>
		public PayDirectionResult3(DatabaseErrorCode code, Exception error) : base(code, error) { }

		public PayDirectionResult3(int? directionId, int direction) : base(DatabaseErrorCode.NoError, null) {
			this.directionId = directionId;
			this.direction = direction;
		}

		public int? GetDirectionId() {
			return directionId;
		}

		public int GetDirection() {
			return direction;
		}

		/// <summary>
		/// Converts the stored int on every call, including the 0 left by the error constructor.
		/// </summary>
		public TortaRo.Common.FMAPayDirection GetPayDirection() {
			return PayDirectionConverter.ToPayDirection(direction);
		}

		public override object GetData() {
			return null;
		}

		public override object[] GetParameters() {
			return null;
		}

		public override ViewMode2 GetViewMode() {
			return ViewMode2.Table;
		}

		public override AccessPermission GetOperation() {
			return AccessPermission.Iternal;
		}

		public override PermissionTarget GetChangeScope() {
			return PermissionTarget.Internal;
		}
	}
}
