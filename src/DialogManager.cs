/*
 * Shows queued dialog lines one at a time in a UI text box, typing each line out letter by letter
 * and advancing it on Fire1. Lines enter through the AddANewLineToDialogQueue overloads. The first
 * line added outside dialog mode sets the player's IsInDialog flag and starts display.
 * EndDialogLine runs the finished line's callback, removes it, and then either starts the next
 * line or leaves dialog mode one frame later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine.UI;


public class DialogManager : MonoBehaviour
{

	/// <summary>
	/// Holds one line's speaker label and colour, its text, an optional callback run when it is
	/// dismissed, and whether starting it deselects the player's current interactable object.
	/// </summary>
	public class DialogLine
	{
		public string speakerName;
		public Color speakerColor;
		public string lineText;
		public EndDialogLineCallback callback;
		public bool deselectCurrentIO;


		public DialogLine(string speakerName, Color speakerColor, string lineText, EndDialogLineCallback callback = null, bool deselectCurrentIO = false)
		{
			this.speakerName = speakerName;
			this.speakerColor = speakerColor;
			this.lineText = lineText;
			this.callback = callback;
			this.deselectCurrentIO = deselectCurrentIO;
		}
	}


	public GameObject textBox;
	
	/// <summary>
	/// Seconds waited after each typed character; at 0.05 a 40-character line takes about two
	/// seconds.
	/// </summary>
	public float typeSpeed = 0.05f;


	public Queue<DialogLine> dialogQueue = new Queue<DialogLine>();

	private CanvasGroup textboxCanvasGroup;
	private Text lineTextObject;
	private Text speakerNameTextObject;

	public bool isTyping = false;
	public bool cancelTyping = false;
	/// <summary>
	/// True only during the frame in which a scroll began; TextScrollStartedNotThisFrame clears it
	/// one frame later.
	/// </summary>
	public bool textScrollStartedThisFrame = false;


	public string markUIKey = "UI_Mark";


	public void AddANewLineToDialogQueueWithDelay(string lineText, float delay)
	{
		StartCoroutine(AddANewLineToDialogQueueWithDelayCoroutine(lineText, delay));
	}


	IEnumerator AddANewLineToDialogQueueWithDelayCoroutine(string lineText, float delay)
	{
		yield return new WaitForSeconds(delay);
		AddANewLineToDialogQueue(lineText);
	}


	public void OnLevelWasLoaded(int level)
	{
		FindAllNeededObjects();
	}


	void Awake()
	{
		OnLevelWasLoaded(0);
	}

	void FindAllNeededObjects()
	{
		textBox = GameObject.Find("DialogTextBox");
		if (textBox != null)
		{
			textboxCanvasGroup = textBox.GetComponent<CanvasGroup>();
			speakerNameTextObject = textBox.transform.FindChild("speakerName").GetComponent<Text>();
			lineTextObject = textBox.transform.FindChild("lineText").GetComponent<Text>();
		}
	}


	// Update is called once per frame
	void Update()
	{
		if (Container.GameManager.Player != null)
		{
			if (Container.GameManager.Player.IsInDialog && Input.GetButtonDown("Fire1")
				&& !Container.GameManager.Player.IsInMenu)
			
			{
				// A press while the line is fully shown dismisses it; a press while it is still
				// typing only asks for the rest to appear at once.
				if (!isTyping)
				{
					EndDialogLine();
				}

				else if (isTyping && !cancelTyping)
				{
					// workaround to make sure user doesn't skip dialog line the first time
					if (!textScrollStartedThisFrame)
					{
						cancelTyping = true;
					}
				}
			}
		}
		
	}


	IEnumerator TextScrollStartedNotThisFrame()
	{
		yield return 0;	// waits one frame
		textScrollStartedThisFrame = false;
	}


	IEnumerator TextScroll(string lineOfText)
	{
		textScrollStartedThisFrame = true;
		StartCoroutine(TextScrollStartedNotThisFrame());

		// Orange bold spans are written in one step so their rich-text tags never appear
		// half-typed. For "a <color=orange><b>key</b></color> b" the span is found at index 2.
		// When letterCounter reaches 2, the whole span is appended and letterCounter jumps past it
		// without a wait.
		string pattern = @"<color=orange><b>(.*?)</b></color>";

		// get all matches
		string[] richTextLines = Regex.Matches(lineOfText, pattern, RegexOptions.IgnoreCase).Cast<Match>().Select(m => m.Value).ToArray();
		int[] firstIndexesOfRichTextLines = new int[richTextLines.Length];

		for(int i = 0; i < richTextLines.Length; ++i)
			firstIndexesOfRichTextLines[i] = lineOfText.IndexOf(richTextLines[i]);

		int letterCounter = 0;
		int rtlCounter = 0;

		lineTextObject.text = string.Empty;

		isTyping = true;
		cancelTyping = false;
		

		// Stops one character short of the end. After the loop the full text is written. For "Hello"
		// the loop types "Hell", then the whole string is set. Setting cancelTyping also ends the
		// loop early.
		while (isTyping && !cancelTyping && (letterCounter < lineOfText.Length - 1))
		{
            // if richTextLines.Length > 0
            if (richTextLines.Length > 0)
            {
                if (letterCounter == firstIndexesOfRichTextLines[rtlCounter])
                {
                    lineTextObject.text += lineOfText.Substring(letterCounter, richTextLines[rtlCounter].Length);
                    letterCounter += richTextLines[rtlCounter].Length;

                    // rtlCounter stops at the last span, so after it the check compares against an
                    // index already passed and the remaining text is typed character by character.
                    if (richTextLines.Length > rtlCounter + 1)
                        rtlCounter++;
                }
                else
                {
                    lineTextObject.text += lineOfText[letterCounter];
                    letterCounter++;
                    yield return new WaitForSeconds(typeSpeed);
                }
            }
            else
            {
                lineTextObject.text += lineOfText[letterCounter];
                letterCounter++;
                yield return new WaitForSeconds(typeSpeed);
            }
		}

		// Setting the full string here adds the character the loop leaves out and any text skipped
		// by cancelling.
		lineTextObject.text = lineOfText;
		isTyping = false;
		cancelTyping = false;
	}

		
	/// <summary>
	/// Reads the head of the queue without removing it; the line stays there until EndDialogLine
	/// dequeues it, so the queue must not be empty here.
	/// </summary>
	void StartANewDialogLine()
	{
		speakerNameTextObject.color = dialogQueue.Peek().speakerColor;
		speakerNameTextObject.text = dialogQueue.Peek().speakerName;

		if (dialogQueue.Peek().deselectCurrentIO)
		{
			Container.GameManager.Player.PlayerInput.DeselectCurrentInteractableObject();
		}

		SetTextBoxActive(true);
		StartCoroutine( TextScroll(dialogQueue.Peek().lineText ));
	}

	void EndDialogLine()
	{
		SetTextBoxActive(false);

		// The callback runs before the line is removed and while IsInDialog is still true, so any
		// lines it adds only join the queue and are started by the Count check below.
		if (dialogQueue.Peek().callback != null)
		{
			dialogQueue.Peek().callback();
		}
		dialogQueue.Dequeue();
		
		if (dialogQueue.Count > 0)
		{
			StartANewDialogLine();
		}

		else
		{
			// IsInDialog stays true for the rest of this frame and is cleared one frame later,
			// together with a cursor reset.
			StartCoroutine(StopDialogModeWithDelay());
		}
	}

	void SetTextBoxActive(bool value)
	{
		if (value == true)
			textboxCanvasGroup.alpha = 1.0f;
		else
			textboxCanvasGroup.alpha = 0.0f;
	}


	public void AddANewLineToDialogQueue(string speakerName, Color speakerColor, string lineText, EndDialogLineCallback callback = null, bool deselectCurrentIO = false)
	{
		DialogLine newDialogLine = new DialogLine(speakerName, speakerColor, lineText, callback, deselectCurrentIO);

		dialogQueue.Enqueue(newDialogLine);

		if (Container.GameManager.Player.IsInDialog == false)
		{
			Container.GameManager.Player.IsInDialog = true;
			StartANewDialogLine();
		}
    }



    public void AddANewLineToDialogQueue(string lineText, EndDialogLineCallback callback = null, bool deselectCurrentIO = false)
    {
        // The speaker label is the localized text for markUIKey, shown in red.
        DialogLine newDialogLine = new DialogLine(Container.LanguageManager.GetTextValue(markUIKey), Color.red, lineText, callback, deselectCurrentIO);

        dialogQueue.Enqueue(newDialogLine);

        if (Container.GameManager.Player.IsInDialog == false)
        {
            Container.GameManager.Player.IsInDialog = true;
            StartANewDialogLine();
        }
    }


    IEnumerator StopDialogModeWithDelay()
	{
		yield return 0;
		Container.GameManager.Player.IsInDialog = false;
		Container.GameManager.Player.PlayerInput.ResetCursor();
	}
}
