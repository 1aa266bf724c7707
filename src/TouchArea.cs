/*
 * Click handlers that fire animator triggers only while the base layer is in a matching state, so
 * taps during other animations are ignored; some handlers pick a trigger at random.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class TouchArea : MonoBehaviour
{
  Animator animator;
  public Animator fishAnimator;

  void Awake()
  {
    animator = GetComponent<Animator>();
  }

  public void OnMainClick()
  {
    // Bark is blocked only while already barking, so repeated taps cannot restart it
    // mid-animation.
    if (animator.GetCurrentAnimatorStateInfo(0).shortNameHash != Animator.StringToHash("kitchen_bark"))
      animator.SetTrigger("bark");
  }

  public void OnFashionClick()
  {
    if (animator.GetCurrentAnimatorStateInfo(0).shortNameHash == Animator.StringToHash("wardrobe_breath")) {
      // Integer Random.Range excludes its max, so 0 or 1 gives an even split between the two
      // looks.
      if (Random.Range(0, 2) == 0)
        animator.SetTrigger("wardrobe_look_side");
      else
        animator.SetTrigger("wardrobe_look_round");
    }
  }

  public void OnFoodClick()
  {
    if (animator.GetCurrentAnimatorStateInfo(0).shortNameHash == Animator.StringToHash("kitchen_breath"))
      animator.SetTrigger("food_bark");
  }

  public void OnPlayClick()
  {
    if (animator.GetCurrentAnimatorStateInfo(0).shortNameHash == Animator.StringToHash("play_breath")) {
      animator.SetTrigger("play_press");
      // The fish animator gets the same trigger so both play together, and fishAnimator must be
      // assigned in the inspector.
      fishAnimator.SetTrigger("play_press");
    }
  }

  public void OnDoctorClick()
  {
    if (animator.GetCurrentAnimatorStateInfo(0).shortNameHash == (Animator.StringToHash("prefab_vet_ill")) || animator.GetCurrentAnimatorStateInfo(0).shortNameHash == Animator.StringToHash("sit_breath"))
      animator.SetTrigger("doctor_look");
  }

  public void OnTravelClick()
  {
    if (animator.GetCurrentAnimatorStateInfo(0).shortNameHash == Animator.StringToHash("travel_breath")) {
      // Yields 0, 1 or 2, one per case.
      switch (Random.Range(0, 3)) {
        case 0: animator.SetTrigger("travel_bark"); break;
        case 1: animator.SetTrigger("travel_look"); break;
        case 2: animator.SetTrigger("travel_paw"); break;
      }
    }
  }
}
