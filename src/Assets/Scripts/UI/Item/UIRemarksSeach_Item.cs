using UnityEngine;

/// <summary>
/// Index entry for one letter. Clicking it scrolls the owning remarks list to that letter's
/// section.
/// </summary>
public class UIRemarksSeach_Item : MonoBehaviour {
	public UIRemarks remarksList;
	public UILabel ul_Letter;
	// Use this for initialization
	void Start() {
	}

	// Update is called once per frame
	void Update() {
	}

	/// <summary>
	/// Scrolls the remarks list to the section whose letter this item's label shows.
	/// </summary>
	public void Seach() {
		remarksList.Seach(ul_Letter.text);
	}
}
