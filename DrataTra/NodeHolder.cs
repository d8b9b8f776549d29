/*
 * Wraps one tree-grid row and returns it unchanged from GetItem.
 */
namespace DrataTra {
	internal class NodeHolder {
		private TreeGridRow row;

		public NodeHolder(TreeGridRow row) {
			this.row = row;
		}

		public TreeGridRow GetItem() {
			return row;
		}
	}
}
