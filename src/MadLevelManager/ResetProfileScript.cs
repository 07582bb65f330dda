/*
 * Resets the saved level profile and reloads the current level when the attached MadSprite is
 * tapped or clicked, or when R is held if resetOnRKey is set; hovering the sprite scales it up and
 * back.
 */
using UnityEngine;

namespace MadLevelManager {
  public class ResetProfileScript : MonoBehaviour {
    public bool resetOnRKey;
	void Start() {
		var sprite = GetComponent<MadSprite>();
		if (sprite != null) {
			// Example for using MadSprite action callbacks, registered from code.

			sprite.onMouseEnter += s => {
        sprite.AnimScaleTo(Vector3.one * 1.5f, 1f, MadiTween.EaseType.easeOutElastic);
			};

			sprite.onMouseExit += s => {
				sprite.AnimScaleTo(Vector3.one, 1f, MadiTween.EaseType.easeOutElastic);
			};

			MadSprite.Action resetAction = s => {
				MadLevelProfile.Reset();
				MadLevel.ReloadCurrent();
			};
			sprite.onTap = resetAction;
			sprite.onMouseDown += resetAction;
		}
	}

  void Update() {
    // GetKey is true on every frame R stays held, so the reset repeats until the key is released.
    if (resetOnRKey && Input.GetKey(KeyCode.R)) {
      MadLevelProfile.Reset();
      MadLevel.ReloadCurrent();
      PlayerPrefs.DeleteAll();
    }
  }
	}
}
