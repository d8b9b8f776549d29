/*
 * Node that carries one selected id, 0 when built without arguments.
 */
namespace DrataTra {
	internal sealed class ItemSelection : NodeBase {
		internal int SelectedId;

		public ItemSelection() { }

		public ItemSelection(int selectedId) {
			SelectedId = selectedId;
		}

		public int GetSelectedId() {
			return SelectedId;
		}
	}
}
