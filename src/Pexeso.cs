using UnityEngine;
using UnityEngine.UI;

// The memory game: faces are dealt in pairs; two matching cards face up are dismissed, a
// mismatch turns back after a short wait. The game ends when every card is dismissed.
public class Pexeso : MonoBehaviour {
	private const float MISMATCH_WAIT = 1f;

	public PexesoPiece[] Pieces;
	public Sprite[] Faces;
	public PlayScene PlayScene;

	private Sprite[] faces;
	private bool[] faceUp;
	private int first = -1;
	private Anim wait;

	public void Activate() {
		// Activating first runs the pieces' Awake, which Reset needs.
		gameObject.SetActive(true);
		CancelWait();

		faces = new Sprite[Pieces.Length];
		faceUp = new bool[Pieces.Length];
		for (int i = 0; i < faces.Length; i++)
			faces[i] = Faces[(i / 2) % Faces.Length];
		for (int i = faces.Length - 1; i > 0; i--) {
			int j = Random.Range(0, i + 1);
			Sprite tmp = faces[i];
			faces[i] = faces[j];
			faces[j] = tmp;
		}

		for (int i = 0; i < Pieces.Length; i++) {
			Pieces[i].transform.Find("Front").GetComponent<Image>().sprite = faces[i];
			Pieces[i].Reset();
		}
		first = -1;
	}

	public void Deactivate() {
		CancelWait();
		gameObject.SetActive(false);
	}

	public void OnPieceClick(PexesoPiece piece) {
		int i = System.Array.IndexOf(Pieces, piece);
		// Ignored while a mismatch is on show, and for cards already up or gone.
		if (i < 0 || wait != null || faceUp[i] || piece.isDismissed())
			return;

		piece.Show();
		faceUp[i] = true;
		if (first < 0) {
			first = i;
			return;
		}

		int a = first;
		first = -1;
		if (faces[a] == faces[i]) {
			Pieces[a].Dismiss();
			Pieces[i].Dismiss();
			foreach (PexesoPiece p in Pieces)
				if (!p.isDismissed())
					return;
			PlayScene.HidePexeso();
		} else {
			wait = Boo_Singleton<AnimHelper>.Instance.Timer(MISMATCH_WAIT, (Anim anim) => {
				Pieces[a].Hide();
				Pieces[i].Hide();
				faceUp[a] = faceUp[i] = false;
				wait = null;
			});
		}
	}

	private void CancelWait() {
		if (wait != null)
			wait.Cancel();
		wait = null;
	}
}
