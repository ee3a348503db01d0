/*
 * Moves the character forward or backward along its facing direction at speed times the Vertical
 * axis, each frame, through CharacterController.SimpleMove. SimpleMove applies gravity and ignores
 * the y part of the velocity.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterController))]

public class SimpleMove : MonoBehaviour {
	// Public variables allow for settings editing within the Unity editor
	
	public float speed = 3.0F;
	public float rotateSpeed = 3.0F;
	
	/// <summary>
	/// An axis value of 0.5 with speed 3 gives 1.5 units per second forward. SimpleMove takes units
	/// per second, so no deltaTime is applied.
	/// </summary>
	void Update() {
		// Gets a reference to the character controller
		// Using a character controller allows the player to collide with objects
		CharacterController controller = GetComponent<CharacterController>();
		
		// Gets a vector representing the forward direction of the player
		Vector3 forward = transform.TransformDirection(Vector3.forward);
		
		// Gets the vertical axis movement of the player (-1 to 1)
		float curSpeed = speed * Input.GetAxis("Vertical");
		
		// Moves the player in the direction at the speed calculated
		controller.SimpleMove(forward * curSpeed);
	}
}
