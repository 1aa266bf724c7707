/*
 * Runs the play screen. Each frame, Update checks whether the dog animator is in an idle state.
 * That check gates togglePlay and slides the quiz and pexeso buttons and the top panel in or out.
 * togglePlay rewards a play session and disables the back button until the idle state returns.
 * ShowQuiz picks five questions, and NextQuestion steps through them and pays out at the end.
 * OnEnable snaps both animators to idle and grants a coin bonus when the day of year has changed
 * since the last visit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;

    public class PlayScene : MonoBehaviour
    {
	    private const int QuestionNum = 5;

	    public Animator DogAnimator;
	    public Animator FishAnimator;

	    public AudioSource FishAudio;

	    public Toggle TogglePlayButton;

	    public GameObject QuizButton;
	    public GameObject PexesoButton;

	    public Quiz Quiz;
	    public Pexeso Pexeso;
		public GameObject Blur;

		public RectTransform TopPanel;
		public Button BackButton;

		public Dialog Dialog;

	    public TextAsset QuestionAsset;
	    public Question[] QuestionArray;
	    /// <summary>
	    /// Holds questions not yet used; it is drained five at a time and refilled only when fewer
	    /// than five remain.
	    /// </summary>
	    public ArrayList QuestionPoolList;
	    public ArrayList GameQuestionList;

	    public Text QuestionNumText;
	    private int QuestionIdx;

	    private RectTransform QuizButtonRect;
	    private RectTransform PexesoButtonRect;

	    private CanvasRenderer[] QuizRenderers;
	    private CanvasRenderer[] PexesoRenderers;

	    /// <summary>
	    /// These full state paths are used by CrossFade, while Update compares short state names
	    /// instead.
	    /// </summary>
	    private int dog_idle_State = Animator.StringToHash("Base.Play.play_breath");
	    private int fish_idle_State = Animator.StringToHash("Play.play_breath");

	    private bool canPlay;
	    private float buttonAnim;

	    void Awake()
	    {
		    QuestionArray = Questions.Load(QuestionAsset).questions;
		    QuestionPoolList = new ArrayList(QuestionArray.Length);
		    GameQuestionList = new ArrayList(QuestionNum);

		    QuizButtonRect = QuizButton.GetComponent<RectTransform>();
		    PexesoButtonRect = PexesoButton.GetComponent<RectTransform>();

		    QuizRenderers = QuizButton.GetComponentsInChildren<CanvasRenderer>();
		    PexesoRenderers = PexesoButton.GetComponentsInChildren<CanvasRenderer>();
	    }

	    private const float buttonOffset = 159f;

	    void Update() {
		    float prevButtonAnim = buttonAnim;

		    if (DogAnimator.GetCurrentAnimatorStateInfo(0).IsName("play_breath") ||
		        DogAnimator.GetCurrentAnimatorStateInfo(0).IsName("play_press_toy"))
		    {
			    TogglePlayButton.isOn = false;
			    canPlay = true;
				// A rate of 1/0.25 gives a quarter-second slide, where 0 means the buttons are
				// fully in and 1 means hidden.
				buttonAnim -= Time.unscaledDeltaTime * (1.0f / .25f);
		    }
		    else
		    {
			    TogglePlayButton.isOn = true;
			    canPlay = false;
				buttonAnim += Time.unscaledDeltaTime * (1.0f / .25f);
		    }

			buttonAnim = Mathf.Clamp01 (buttonAnim);

			// The buttons are deactivated only at exactly 1, once the slide has finished.
			QuizButton.SetActive(buttonAnim != 1f);
			PexesoButton.SetActive(buttonAnim != 1f);
			
			// At 0 the buttons sit 159 units to either side, and at 1 both reach x 0.
			QuizButtonRect.anchoredPosition = new Vector2 (Mathfx.Sinerp(buttonOffset, 0f, buttonAnim), 100f);
			PexesoButtonRect.anchoredPosition = new Vector2 (Mathfx.Sinerp(-buttonOffset, 0f, buttonAnim), 100f);

			// The top panel moves up by its own height as the buttons hide.
			TopPanel.anchoredPosition = new Vector2(0f, Mathfx.Sinerp(0f, TopPanel.rect.height, buttonAnim));

			// Re-enables the back button only on the frame the slide returns to 0, which undoes
			// the disable in togglePlay.
			if (prevButtonAnim > 0f && buttonAnim == 0f)
				BackButton.interactable = true;

			// The clamp keeps the alpha within 0..1, since the endpoints 1.2 and -0.2 lie outside
			// it.
			float buttonsAlpha = Mathf.Clamp01(Mathfx.Lerp(1.2f, -0.2f, buttonAnim));
			foreach (CanvasRenderer renderer in QuizRenderers) {
				// The button root's own renderer is skipped, so only its children fade.
				if (renderer.gameObject != QuizButton)
					renderer.SetAlpha(buttonsAlpha);
			}

			foreach (CanvasRenderer renderer in PexesoRenderers) {
				if (renderer.gameObject != PexesoButton)
					renderer.SetAlpha(buttonsAlpha);
			}
	    }

        void OnEnable()
        {
	        DogAnimator.CrossFade(dog_idle_State, 0f, 0);
	        FishAnimator.CrossFade(fish_idle_State, 0f, 0);
	        FishAudio.enabled = true;

			buttonAnim = 0f;

			// Only the day of year is compared with the stored last visit; on a difference the new
			// time is saved first, so the 30 coins come once that day.
			if (UnbiasedTime.UtcNow.DayOfYear != SerializableSingleton<GameState>.instance.LastVisitedPlaySection.DayOfYear)
			{
				SerializableSingleton<GameState>.instance.LastVisitedPlaySection = UnbiasedTime.UtcNow;

				UnityEngine.Events.UnityAction a = () => {
					Dialog.Hide();
				};

				SerializableSingleton<ShopState>.instance.Coins += 30;
				Dialog.ShowDialog("You just received 30 coins, pocket money for your BOO", "OK", a);
			}
        }

	    public void togglePlay()
	    {
		    // canPlay comes from the latest Update, so taps during the play animation are ignored.
		    if (!canPlay)
			    return;
		    
			TopMenuAnim.mShow = false;

			AchievementHelper.PlayedWithBoo ();

			// Each session adds 0.05 to Play and 10 coins.
			double increment = 0.05;
			SerializableSingleton<GameState>.instance.Play += increment;
			SerializableSingleton<ShopState>.instance.Coins += 10;

			FloatingTextManager Spawner = FindObjectOfType<FloatingTextManager>();
			Spawner.Spawn(increment, SerializableSingleton<GameState>.instance.Play);

		    DogAnimator.SetTrigger("play trigger");
		    FishAnimator.SetTrigger("play trigger");

		    BackButton.interactable = false;

		    Analytics.CustomEvent("play", new Dictionary<string, object>
		    {
			    { "type", "fish"}
		    });
	    }

	    public void ShowQuiz()
	    {
		    // Example: 12 questions give two quizzes of five; the third call finds 2 left, so the
		    // pool refills with all 12, reshuffled.
		    if (QuestionPoolList.Count < QuestionNum)
		    {
			    QuestionPoolList.Clear();
			    QuestionPoolList.AddRange(QuestionArray);

			    Shuffle(QuestionPoolList);
		    }

		    GameQuestionList.Clear();
		    for (int i = 0; i < QuestionNum; i++) {
				// Each pick is removed from the pool, so no quiz repeats a question.
				int index = UnityEngine.Random.Range(0, QuestionPoolList.Count);
			    GameQuestionList.Add(QuestionPoolList[index]);
			    QuestionPoolList.RemoveAt(index);
		    }
		    
		    Quiz.RightAnswerCount = 0;

		    FishAudio.enabled = false;
		    Blur.SetActive(true);

		    // Starting at -1 lets the first NextQuestion call show index 0.
		    QuestionIdx = -1;
		    NextQuestion();
		    
		    Analytics.CustomEvent("play", new Dictionary<string, object>
		    {
			    { "type", "quiz"}
		    });
	    }

	    public void NextQuestion()
	    {
		    QuestionIdx++; 

		    QuestionNumText.text = "Question: " + (QuestionIdx + 1) + " / " + QuestionNum;

		    // After the fifth question the quiz closes and pays out: 4 right answers give Play
		    // +0.08 and 12 coins, while with none right Play stays put and no floating text
		    // appears.
		    if (QuestionIdx < QuestionNum)
		    {
			    Quiz.SetActive((Question)GameQuestionList[QuestionIdx]);
		    }
		    else
		    {
			    HideQuiz();

			    double increment = Quiz.RightAnswerCount * 0.02;
			    SerializableSingleton<ShopState>.instance.Coins += Quiz.RightAnswerCount * 3;
			    if (increment > 0)
			    {
				    SerializableSingleton<GameState>.instance.Play += increment;
				    FloatingTextManager Spawner = FindObjectOfType<FloatingTextManager>();
				    Spawner.Spawn(increment, SerializableSingleton<GameState>.instance.Play);
			    }
		    }
	    }

	    public void HideQuiz()
	    {
		    FishAudio.enabled = true;
		    Blur.SetActive(false);
		    Quiz.Deactivate();
	    }

	    public void ShowPexeso()
	    {
		    FishAudio.enabled = false;
		    Blur.SetActive(true);
		    Pexeso.Activate();
		    
		    Analytics.CustomEvent("play", new Dictionary<string, object>
		    {
			    { "type", "pexeso"}
		    });
	    }

	    public void HidePexeso()
	    {
		    FishAudio.enabled = true;
		    Blur.SetActive(false);
		    Pexeso.Deactivate();
	    }
		
		/// <summary>
		/// Fisher–Yates shuffle: it walks n down from Count-1 to 1 and swaps each slot with a
		/// random one at or below it, using a new System.Random on each call.
		/// </summary>
		public static void Shuffle(ArrayList list)  
		{  
			System.Random rng = new System.Random();  
			int n = list.Count;
			while (n > 1) {
				n--;
				int k = rng.Next(n + 1);
				var value = list[k];
				list[k] = list[n];
				list[n] = value;
			}  
		}  
    }
