// A plain stand-in for the Invector third-person controller and camera
// (namespace Invector.CharacterController): the game's scripts only fetch the controller and set
// the camera's right offset. The host plays the controller's part through the player's Animator.
namespace Invector.CharacterController
{
	public class vThirdPersonController : UnityEngine.MonoBehaviour { }

	public class v3rdPersonCamera : UnityEngine.MonoBehaviour
	{
		public float rightOffset;
	}
}
