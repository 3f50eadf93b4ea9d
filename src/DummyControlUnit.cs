using UnityEngine;

//unit of dummy players to control the items in the inventory.
public class DummyControlUnit : MonoBehaviour {

	/// <summary>
	/// Logs only when an item moves between different units; drops within the same unit are silent.
	/// </summary>
	void OnItemPlace(DragAndDropCell.DropDescriptor desc) {
		DummyControlUnit sourceDummy = desc.sourceCell.GetComponentInParent<DummyControlUnit>();
		DummyControlUnit destinationDummy = desc.destinationCell.GetComponentInParent<DummyControlUnit>();

		if (destinationDummy != sourceDummy) {
			Debug.Log (desc.item.name + " is dropped from " + sourceDummy.name + " to " + destinationDummy.name);
		}
	}
}
