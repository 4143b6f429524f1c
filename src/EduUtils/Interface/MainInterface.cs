using EduUtils.Events;
using UnityEngine;

namespace EduUtils.Interface
{
    public class MainInterface : MonoBehaviour
    {
        /// <summary>
        /// The purchase check: true only once the full game is bought. Nothing in the game sets it.
        /// </summary>
        public static bool ownsGame;

        public GameObject buyBox;

        public void showBuyBox(GameObject target, MouseEventType type)
        {
            buyBox.SetActive(true);
        }
    }
}
