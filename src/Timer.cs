/*
 * Race clock shown in the UI time TextMesh. Awake registers the static instance, zeros the time
 * and disables the component, so Update advances time only between Run and Stop or Reset.
 * FormatTime turns seconds into minutes:seconds:hundredths and adds an hours field from one hour
 * upward.
 */
using UnityEngine;
using System.Text;

public class Timer : MonoBehaviour
{
	static StringBuilder builder = new StringBuilder(10);

	public static Timer instance;
	/// <summary>
	/// Static, so all instances share one running value that survives the object.
	/// </summary>
	public static float time;
	TextMesh display;

	void Awake()
	{
		instance = this;

		display = UIControl.instance.timeDisplay;

		time = 0f;
		UpdateDisplay();
		enabled = false;
	}

	void OnDestroy()
	{
		instance = null;
	}

	public void Run()
	{
		enabled = true;
	}

	public void Stop()
	{
		enabled = false;
	}

	public void Reset()
	{
		enabled = false;
		time = 0f;
		UpdateDisplay();
	}

	void Update()
	{
		// Scaled by 1.3 / 1.5, about 0.867, so one real second adds about 0.867 to the clock.
		time += Time.deltaTime * 1.3f / 1.5f;

		UpdateDisplay();
	}

	void UpdateDisplay()
	{
		display.text = FormatTime(time);
	}

	public static string FormatTime(float timeToFomat)
	{
		// Works in whole hundredths, truncating. Example: 75.456 s becomes 7545, which gives
		// 01:15:45.
		int time = (int)(timeToFomat * 100);

		builder.Clear();

		// 360000 hundredths is one hour.
		if(time < 360000) //0-59m59s99 (h00m00s00)
		{
			int minutes = time / 6000;
			time %= 6000;
			int seconds = time / 100;
			time %= 100;

			if(minutes > 9)
			{
				builder.Append(minutes);
			}
			else
			{
				builder.Append(0).Append(minutes);
			}

			builder.Append(':');

			if(seconds > 9)
			{
				builder.Append(seconds);
			}
			else
			{
				builder.Append(0).Append(seconds);
			}

			builder.Append(':');

			if(time > 9)
			{
				builder.Append(time);
			}
			else
			{
				builder.Append(0).Append(time);
			}

			return builder.ToString();
		}
		else
		{
			// Example: 3725.5 s is 372550 hundredths, giving 1 hour, 2 minutes, 5 seconds and 50,
			// shown as 01:02:05:50.
			int hours = time / 360000;
			time %= 360000;
			int minutes = time / 6000;
			time %= 6000;
			int seconds = time / 100;
			time %= 100;

			return builder.AppendFormat("{0:00}:{1:00}:{2:00}:{3:00}", hours, minutes, seconds, time).ToString();
		}
	}
}
