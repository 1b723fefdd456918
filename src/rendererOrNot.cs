/*
 * Hides the renderer when the object is more than 10 units from the main camera, and shows it
 * again within that range.
 */
using UnityEngine;

public class rendererOrNot : MonoBehaviour {

  /// <summary>
  /// Holds the last state that was set, so the renderer is only toggled when the distance crosses
  /// 10.
  /// </summary>
  bool visible;

  public rendererOrNot(){
    visible = true;
  }

        void FixedUpdate(){

          float d = Vector3.Distance(transform.position, Camera.main.gameObject.transform.position);

          if(d <= 10 && !visible){
            GetComponent<Renderer>().enabled = true;
            visible = true;
          }else if(d > 10 && visible){
            GetComponent<Renderer>().enabled = false;
            visible = false;
          }
        }

}
