/*
 * Keeps two audio sources' volumes in step with a slider, saving the slider under PlayerPrefs key
 * "yl1" about once per second.
 */
using UnityEngine;
using UnityEngine.UI;

public class YinLiang : MonoBehaviour
{
	public AudioSource[] audioSources;

	public Slider slider;

	private float times;

	private void Start()
	{
		audioSources[0].volume = 0f;
		audioSources[1].volume = 0f;
		slider.value = PlayerPrefs.GetFloat("yl1");
		if (GameManager.instance.IsNewPlayer)
		{
			// New players start at half volume.
			slider.value = 0.5f;
		}
	}

	public void SY()
	{
		PlayerPrefs.SetFloat("yl1", slider.value);
	}

	private void Update()
	{
		times += Time.deltaTime;
		if (times > 1f)
		{
			times = 0f;
			audioSources[0].volume = slider.value;
			// The second source runs 0.2 below the slider.
			audioSources[1].volume = slider.value - 0.2f;
			SY();
		}
	}
}
