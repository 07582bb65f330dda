// Small replacement for the level-manager package: a sprite that raises its callbacks from the
// engine's mouse messages and from a tap that the host sends, the level profile, and reloading.
using UnityEngine;

namespace MadLevelManager
{
	public class MadSprite : MonoBehaviour
	{
		public void AnimScaleTo(Vector3 scale, float time, MadiTween.EaseType easing) => Debug.Log(this.name + " scales to " + scale + " in " + time + " s, " + easing);

		private void OnMouseEnter() => this.onMouseEnter?.Invoke(this);

		private void OnMouseExit() => this.onMouseExit?.Invoke(this);

		private void OnMouseDown() => this.onMouseDown?.Invoke(this);

		private void OnTap() => this.onTap?.Invoke(this);

		public delegate void Action(MadSprite sprite);

		public Action onMouseEnter;

		public Action onMouseExit;

		public Action onMouseDown;

		public Action onTap;
	}

	public static class MadiTween
	{
		public enum EaseType
		{
			easeOutElastic
		}
	}

	public static class MadLevelProfile
	{
		/// <summary>Nothing here stores level progress, so there is nothing more to clear.</summary>
		public static void Reset() => Debug.Log("Level profile reset");
	}

	public static class MadLevel
	{
		public static void ReloadCurrent() => SceneManager.ReloadScene();
	}
}
