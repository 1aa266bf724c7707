/*
 * Shows one multiple-choice question on a set of Text slots, grades a click and counts correct
 * answers. SetActive must run first, since it stores the question, shuffles its answers and fills
 * the slots. OnAnswerClick then maps the clicked Text back to its slot index. The OK button's
 * visibility marks whether the question has already been answered.
 */
using UnityEngine;
using UnityEngine.UI;

public class Quiz : MonoBehaviour {

    public Text QuestionText;
    public Text FullAnswerText;
    public GameObject OkButton;
    public Text[] Answer;
    Question Question;
    /// <summary>
    /// Counts correct picks across questions; nothing here resets it.
    /// </summary>
    public int RightAnswerCount = 0;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void OnAnswerClick (Text answer) {

        // An active OK button means this question was already graded, so any later click is
        // ignored.
        if (!OkButton.activeInHierarchy) {

            // Slot index equals answer index because SetActive fills slot i from answers[i]; a
            // Text that matches no slot falls back to index 0.
            int index = 0;
            for (int i = 0; i < Answer.Length; i++) {
                if (Answer[i] == answer) {
                    index = i;
                    break;
                }
            }

            OkButton.SetActive(true);

            if (Question.answers[index].right) {
                Answer[index].color = Color.green;
                if (Question.answers[index].fullText != null) {
                    FullAnswerText.gameObject.SetActive(true);
                    FullAnswerText.text = Question.answers[index].fullText;
                }
                RightAnswerCount++;
            } else {
                Answer[index].color = Color.red;
                // On a wrong pick every correct answer turns green, and the full text shown is
                // from the last correct answer that has one.
                for (int i = 0; i < Question.answers.Length; i++) {
                    if (Question.answers[i].right) {
                        Answer[i].color = Color.green;
                        if (Question.answers[i].fullText != null) {
                            FullAnswerText.gameObject.SetActive(true);
                            FullAnswerText.text = Question.answers[i].fullText;
                        }
                    }
                }
            }

        }
    }

    public void SetActive(Question question) {
        Question = question;

        gameObject.SetActive(true);

        QuestionText.text = question.text;

        FullAnswerText.gameObject.SetActive(false);

        OkButton.SetActive(false);

        // Shuffles the question's own array in place, so OnAnswerClick later reads answers in this
        // shuffled order.
        Shuffle<Answer>(question.answers);
        for (int i = 0; i < Answer.Length; i++) {
            Text answerText = Answer[i];

            if (i < question.answers.Length) {
                answerText.gameObject.SetActive(true);

                answerText.color = Color.white;

                // Letters follow slot order: slot 2 gives 'a' + 2 = 'c', shown as "c) " before the
                // answer text.
                char ch = (char) ('a' + i);
                answerText.text = ch + ") " + question.answers[i].text;
            } else {
                // Slots beyond the answer count are hidden.
                answerText.gameObject.SetActive(false);
            }
        }
    }

    public void Deactivate () {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Fisher-Yates shuffle: walking from the end, each position swaps with a random index in 0..i,
    /// since the int overload of Random.Range excludes its upper bound.
    /// </summary>
    static void Shuffle<T>(T[] a) {
        for (var i = a.Length- 1; i > 0; i--) {
            var j = UnityEngine.Random.Range(0, i + 1);
            var tmp = a[i];
            a[i] = a[j];
            a[j] = tmp;
        }
    }
}
