/*
 * Unity component that holds one GameObject reference, and its overridable Awake does nothing.
 */
using UnityEngine;

[System.Serializable]
public class parseCreator:MonoBehaviour
{
public GameObject obParse;

public virtual void Awake()
{
}

}
