using UnityEngine;

namespace EduUtils.Common
{
    /// <summary>
    /// Sits on the scene's camera and hands it to the scripts that turn the mouse into world points.
    /// </summary>
    public class EDUCam : MonoBehaviour
    {
        public static EDUCam Instance;
        public Camera attachedCamera;

        private void Awake()
        {
            Instance = this;
            attachedCamera = GetComponent<Camera>();
        }
    }
}
