/*
 * Runs a chapter picker that shows chapter thumbnails six to a page across two pages. Open hides
 * the listed objects, first closing any AudioMaster settings panel on them, then sets Global.pause
 * and selects the page that holds the current chapter. SetPage and UpdateButtons swap the
 * thumbnails, the navigation arrows and the selection marker. OpenChapter builds the scene name
 * from page and slot and hands it to Preloader.SwitchTo.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChapterChooser : MonoBehaviour {
	public Preloader pl;
	public GameObject background;
	public GameObject panel;
	public GameObject[] disable;

	public GameObject next;
	public GameObject prev;

	public Image[] imgChapter;
	public Sprite[] chapters;

	public Image[] selection;

	public Image imgNumbers;
	public Sprite[] numbers;

	public Text label;

	/// <summary>
	/// Index of the shown page: 0 holds chapters 0 to 5, and 1 holds chapters 6 and up.
	/// </summary>
	int page = 0;

	[HideInInspector]
	public int chapterSelected = 0;

	int current;

	public void Open (int currentPage=-1) {
		if ((disable != null) && (disable.Length > 0)) {
			foreach (GameObject go in disable) {
				if (go != null) {
					AudioMaster am = go.GetComponent<AudioMaster>();
					if (am != null) {
						am.Close();
					}
					go.SetActive(false);
				}
			}
		}

		if (currentPage >= 0) {
			this.current = currentPage;
			// The current chapter decides the starting page, so chapter 7 opens page 1.
			if (this.current < 6) {
				this.SetPage(0);
			} else {
				this.SetPage(1);
			}
		}

		if (background != null) {
			background.SetActive(true);
		}

		this.label.text = Story.experience[Global.language][3];
		// The label is shown only past chapter 5, which matches the page-1 state that SetPage
		// sets.
		this.label.gameObject.SetActive(this.current > 5);
		Global.pause = true;
		panel.SetActive(true);
	}

	public void Close () {
		// Close needs a Sound component on the same object, because it plays it without a check.
		GetComponent<Sound>().Play();
		if ((disable != null) && (disable.Length > 0)) {
			foreach (GameObject go in disable) {
				go.SetActive(true);
			}
		}

		if (background != null) {
			background.SetActive(false);
		}

		panel.SetActive(false);
		Global.pause = false;
	}

	public void OpenChapter (int chapter) {
		if (Global.character < 0) {
			// A negative character index is reset to 1 before a chapter loads.
			Global.character = 1;
		}

		// Scene names follow the global chapter index. For example, page 1 with slot 2 gives 8 and
		// loads "Page8".
		int selected = page*6+chapter;
		string nextScene = "Page" + selected;

		if ((disable != null) && (disable.Length > 0)) {
			foreach (GameObject go in disable) {
				go.SetActive(true);
			}
		}

		Global.pause = false;
		pl.SwitchTo(nextScene);
    }

	public void SetPage (int which) {
		this.page = which;

		if (which == 0) {
			this.label.gameObject.SetActive(false);
			prev.SetActive(false);
			next.SetActive(true);
		} else if (which == 1) {
			this.label.gameObject.SetActive(true);
			prev.SetActive(true);
			next.SetActive(false);
		}

		this.UpdateButtons();
    }

	public void UpdateButtons () {
		foreach (Image i in this.selection) {
			i.gameObject.SetActive(false);
		}

		for (int i = 0; i < imgChapter.Length; i++) {
			Image button = imgChapter[i];
			// The slot's global chapter index is compared with current to place the selection
			// marker on the matching slot.
			int chapter = this.page*6+i;

			if ((this.current >= 0) && (chapter == this.current)) {
				this.selection[i].gameObject.SetActive(true);
			}

			this.imgNumbers.sprite = numbers[this.page == 0 ? 0 : 1];

			// Slots past the end of the chapters array are hidden, so a partly filled last page
			// shows only the chapters that exist.
			if (chapter < chapters.Length) {
				button.gameObject.SetActive(true);
				button.sprite = chapters[chapter];
			} else {
				button.gameObject.SetActive(false);
			}
		}
	}
}
