/*
 * On a left mouse release, hit-tests this GUITexture through the CameraCadre camera; when that
 * camera is enabled and FACEBOOK's facebookAPI is not logged in, it asks that object to run
 * buttonAnimation with this one.
 */
using UnityEngine;

[System.Serializable]
public class InviteFriendFacebook : MonoBehaviour {
    GameObject cam;
    facebookAPI fbScript;

    // Use this for initialization
    public virtual void Start () {
        cam=GameObject.Find("CameraCadre");
    }

    public virtual void Update () {
        if(Input.GetMouseButtonUp(0))
        {
            Vector3 mouseEnViewport=cam.GetComponent<Camera>().ScreenToViewportPoint(Input.mousePosition);
            // Viewport coordinates are scaled back to pixels, the space HitTest expects.
            Vector3 testVector=new Vector3(mouseEnViewport.x*Screen.width, mouseEnViewport.y*Screen.height, transform.position.z);

            if(GetComponent<GUITexture>().HitTest(testVector)&&cam.GetComponent<Camera>().enabled)
            {
                GameObject fbObject=GameObject.Find("FACEBOOK");
                fbScript=((facebookAPI)fbObject.GetComponent(typeof(facebookAPI)));
                if(!fbScript.logged)//On n'est pas connecté à Facebook
                {
                    fbObject.SendMessage("buttonAnimation", gameObject);
                }
            }
          }
    }
}
