using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PlayerController : MonoBehaviour
{

    SoftJointLimit sl = new SoftJointLimit();
    void Start()
    {
    // SoftJointLimit is a struct, so this changes only this field's own copy.
    sl.limit = 0;
	
}

    // Update is called once per frame
    void Update()
    {
      
    }
}
