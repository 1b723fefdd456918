/*
 * Prints a message on wake; its private connect prints another and builds a two-string array.
 */
using UnityEngine;

namespace Prime31
{
    public class facebookCS : MonoBehaviour
    {
        private void Awake()
        {
            print("init facebook");
        }

        private void connect()
        {
            print("connection !");
            string[] perms = new[] {"email", "user_friends"};
        }
    }
}
