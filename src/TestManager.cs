using UnityEngine;

public class TestManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // GetKey is true every frame while held; the VfxManager flags keep this from stacking
        // copies of the same fade.
        if (Input.GetKey(KeyCode.D))
        {
            GetComponent<VfxManager>().Desaturate();
        }

        if (Input.GetKey(KeyCode.S))
        {
            GetComponent<VfxManager>().Saturate();
        }



        if (Input.GetKey(KeyCode.Escape))
        {
            Application.LoadLevel("Menu");
        }
	}
}
