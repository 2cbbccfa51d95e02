using UnityEngine;

public class BatPick : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnCollisionEnter(Collision other)
    {
        if (other.gameObject.tag == "Player")
        {
            // The static flag and PlayerPrefs both record the pickup, so it persists past this
            // scene.
            SceneManager.StickPick = true;
            PlayerPrefs.SetInt("StickPick", 1);
            Destroy(this.gameObject);
           // Destroy takes effect at the end of the frame, so this component is still reachable
           // here.
           GetComponent<bl_MiniMapItem>().HideItem();
            // This path must match the player's bone hierarchy exactly, or Find returns null and
            // SetActive throws.
            other.transform.Find("Armature/root_ground/root_hips/spine_lower/spine_upper/arm_shoulder_1_right/arm_shoulder_2_right/arm_elbow_right/arm_wrist_right/Bat").gameObject.SetActive(true);
        }
    }
}
