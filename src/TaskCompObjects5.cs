using UnityEngine;

/// <summary>
/// Counts the slots of a parking or lift task: each done slot shows the next guide mark box, and
/// after the last one the next-task button (the right arrow).
/// </summary>
[System.Serializable]
public class TaskCompObjects5 : MonoBehaviour
{
	public GameObject[] GuideMarkBoxes;			//One for each slot, in the order they are done; the first shows from the start.
	public GameObject NextTaskButt;

	private int SlotsDone;

	public void EnableGuideMarkBox()
	{
		SlotsDone++;
		if (SlotsDone < GuideMarkBoxes.Length)
			GuideMarkBoxes[SlotsDone].SetActive(true);
		else
			NextTaskButt.SetActive(true);
	}
}
