/*
 * A consent panel that, on Show, checks connectivity, downloads the policy text, splits it into
 * paragraph objects and lets the user scroll through a sliding window of them. Close raises
 * onClosed, stores a PlayerPrefs marker and destroys the panel; once the marker is set, both Awake
 * and Show close at once. Update recycles paragraphs: dragging past either end activates the next
 * or previous paragraph, deactivates the one at the other end, shifts the content to compensate
 * and cuts the drag through StoppableScroll.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

namespace MIVEFEN.Other.Info
{
	public class PrivacyPolicy : MonoBehaviour
	{
		[HeaderAttribute("Version 1.2.1")]
		[Header("Privacy policy plugin By ObraTia")]
		[SpaceAttribute(30)]
		public bool persistent;

		/// <summary>
		/// Set only at the end of ParseData; until then Update returns early, before paragraphsObjs
		/// and sizes exist.
		/// </summary>
		private bool doneGenerating;

		public Text initialTextObject;
		public Text errorTextObject;
		public Button startButton;
		public Scrollbar progressBar;
		public RectTransform contentRect;
		public StoppableScroll stoppableScroll;
		public GameObject paragraphPrefab;
		public Scrollbar scroll;

		float sumHeight = 0;
		
		public Vector2 scrollRectSize;
		public Vector2 scrollrectPosition;
		private float tempValue;

		RectTransform[] paragraphsObjs;
		public float[] sizes;
		/// <summary>
		/// Indices of the first and last active paragraph; Update moves both by one together, so
		/// the window keeps its size.
		/// </summary>
		public int currentMin;
		public int currentMax;

		string textWelcome = "We use device identifiers to personalise content and ads, to provide social media features and to analyse our traffic. We also share such identifiers and other information from your device with our social media, advertising and analytics  partners. <color=blue>See details.</color>";
		string textErrorConnection = "No internet connection.";
		string textErrorUnexpected = "Unexpected error occurred.";

		string url="http://marketing.studio.example/privacy_policy.txt";
		string playerPrefsMarker="smigielko";
		

		/// <summary>
		/// Every raise in the shown code passes true.
		/// </summary>
		public static event Action<bool> onClosed;
		public static event Action<bool> onShow;

		void Awake()
		{
			
			if(persistent)
			{
				DontDestroyOnLoad(gameObject);
			}



			// A stored marker makes the panel close immediately, raising onClosed again, and it is
			// never shown.
			if(CheckPrefs())
			{
				Close();
				return;
			}
		}

		public void Close()
		{
			if(onClosed!=null)
			{
				onClosed(true);
			}
			// The marker is written before destruction, so any later instance closes as soon as it
			// wakes.
			SetPrefs();
			Destroy(gameObject);
		}

		public void Show()
		{
			if(onShow!=null)
			{
				onShow(true);
			}

			// onShow has already fired even when the panel then closes at once.
			if(CheckPrefs())
			{
				Close();
				return;
			}
			startButton.gameObject.SetActive(false);

			StartCoroutine(CheckConnection(connection =>
			               {
				if(connection)
				{
					DownloadData();
				}
				else
				{
					errorTextObject.gameObject.SetActive(true);
					initialTextObject.gameObject.SetActive(false);
					errorTextObject.text = textErrorConnection;
				}
			}));

		}

		private bool CheckPrefs()
		{
			// A missing key reads as 0, so only a nonzero stored value counts as closed before.
			if(PlayerPrefs.GetInt(playerPrefsMarker)!=0)
			{
				return true;
			}
			return false;
		}

		private void SetPrefs()
		{
			PlayerPrefs.SetInt(playerPrefsMarker, 1);
			PlayerPrefs.Save();
		}

		/// <summary>
		/// Any request error counts as no connection; any successful response counts as connected,
		/// whatever its content.
		/// </summary>
		IEnumerator CheckConnection(Action<bool> callback)
		{
			WWW www = new WWW("http://google.com");
			yield return www;
			if(www.error != null)
			{
				callback(false);
			}
			else
			{
				callback(true);
			}
		}

		private void DownloadData()
		{
			StartCoroutine(Download(delegate(string data, bool error) {
				if(!error)
				{
					ParseData(data);
					scroll.gameObject.SetActive(true);
				}
				else
				{
					errorTextObject.gameObject.SetActive(true);
					initialTextObject.gameObject.SetActive(false);
					errorTextObject.text = textErrorUnexpected;
				}
			}));
		}

		/// <summary>
		/// The progress bar follows the request each frame; on failure the callback gets the error
		/// text with true, and DownloadData shows only its generic message.
		/// </summary>
		IEnumerator Download(Action<string,bool> callback)
		{

			WWW www = new WWW(url);
			progressBar.gameObject.SetActive(true);
			startButton.gameObject.SetActive(false);
			initialTextObject.gameObject.SetActive(false);
			while(!www.isDone)
			{
				progressBar.size = Mathf.Clamp01(www.progress);
				yield return null;
			}
			progressBar.gameObject.SetActive(false);
			if(!(string.IsNullOrEmpty(www.error)))
			{
				callback(www.error, true);
			}
			else
			{
				callback(www.text, false);
			}
			

		}

		/// <summary>
		/// Splits on blank lines (CRLF CRLF), so a file with LF-only endings becomes a single
		/// paragraph. Only paragraphs 0 to 3 stay active; the rest are shown on demand by Update.
		/// </summary>
		void ParseData(string dataToParse)
		{

			string[] strings = dataToParse.Split(new string[] { "\r\n\r\n" }, StringSplitOptions.None);


			paragraphsObjs = new RectTransform[strings.Length];


			sizes = new float[strings.Length];




			contentRect.gameObject.SetActive(true);


			for(int i=0; i<strings.Length;i++)
			{
				GameObject paragraphObj = (GameObject)Instantiate(paragraphPrefab);

				Text text = paragraphObj.GetComponent<Text>();
				text.text = strings[i];

				paragraphObj.transform.SetParent(contentRect,false);

				// Forces a layout pass so that sizeDelta.y, read below, reflects this paragraph
				// after layout.
				Canvas.ForceUpdateCanvases();


				paragraphsObjs[i] = paragraphObj.GetComponent<RectTransform>();

				sizes[i] = paragraphObj.GetComponent<RectTransform>().sizeDelta.y;
				sumHeight+=sizes[i];
				if(i>3)
				{
					paragraphObj.SetActive(false);
				}

				
			}
			Canvas.ForceUpdateCanvases();




			// Moves the content down by half its height; a content height of 1200 lowers the
			// anchored y by 600.
			Vector2 newContentPosition = contentRect.anchoredPosition;
			newContentPosition.y -= (contentRect.sizeDelta.y/2);
			contentRect.anchoredPosition = newContentPosition;

			doneGenerating = true;


		}

		void Update () 
		{
			if(!doneGenerating)
			{
				return;
			}

			scrollRectSize = contentRect.sizeDelta;
			scrollrectPosition = contentRect.anchoredPosition;




			tempValue = -(scrollRectSize.y/2);



			// Dragged past the top threshold (anchored y at least half the content height) with
			// paragraphs left: the window advances by one.
			if(scrollrectPosition.y >= scrollRectSize.y/2 && currentMax < paragraphsObjs.Length-1)
			{
				//enables next paragraph
				//checks if we bump into the limit

				currentMax++;

				paragraphsObjs[currentMax].transform.gameObject.SetActive(true);
				paragraphsObjs[currentMin].transform.gameObject.SetActive(false);
				Canvas.ForceUpdateCanvases();
				
				Vector2 newContentPosition = contentRect.anchoredPosition;
				// currentMin is incremented only afterwards, so sizes[currentMin] is the paragraph
				// just hidden; heights 100 (shown) and 60 (hidden) give 50 + 20 + 30 = 100 units
				// down.
				newContentPosition.y -= (sizes[currentMax]/2 + (20+sizes[currentMin]/2));
				currentMin++;
				contentRect.anchoredPosition = newContentPosition;

				// Ends the current drag so the same gesture stops moving the content after the
				// shift.
				stoppableScroll.StopDrag();
			}

			// Flooring both sides lets small float differences still reach the bottom threshold;
			// this branch mirrors the one above and moves the window back by one.
			if(Mathf.FloorToInt(scrollrectPosition.y) <= Mathf.FloorToInt(-(scrollRectSize.y/2)) && currentMin > 0)
			{

				currentMin--;


				paragraphsObjs[currentMax].transform.gameObject.SetActive(false);
				paragraphsObjs[currentMin].transform.gameObject.SetActive(true);
				Canvas.ForceUpdateCanvases();

				
				Vector2 newContentPosition = contentRect.anchoredPosition;
				// currentMax is decremented only afterwards, so the offset uses the paragraph just
				// hidden, while currentMin already names the one just shown.
				newContentPosition.y += (sizes[currentMax]/2 + (20+sizes[currentMin]/2));
				currentMax--;
				contentRect.anchoredPosition = newContentPosition;
			
				stoppableScroll.StopDrag();

			}
			


		}
	}
}
