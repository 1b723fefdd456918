/*
 * Holds two icon textures and a GUITexture; it defines no methods.
 */
using UnityEngine;

[System.Serializable]
public class getConnected : MonoBehaviour
{
    public Texture2D ico_connected;
    public Texture2D ico_deconnected;
    public GUITexture ico;
}
