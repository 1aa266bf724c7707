/*
 * Passes a given speed straight to the linked Animator.
 */
using UnityEngine;

public class AnimatorTestSpeed : MonoBehaviour {

    public Animator animator;
    
    public void OnSpeedUpdate(float speed) {
        animator.speed = speed;
    }
}
