using UnityEngine;

public class VideoManager : MonoBehaviour
{
	private void Awake()
	{
		VideoManager.Static = this;
	}

	/// <summary>
	/// Grants the reward for a watched video: one more "Reward".
	/// </summary>
	public void RewardUpdate()
	{
		PlayerPrefs.SetInt("Reward", PlayerPrefs.GetInt("Reward") + 1);
		Debug.Log("Reward total: " + PlayerPrefs.GetInt("Reward"));
	}

	public static VideoManager Static;
}
