using UnityEngine.EventSystems;

namespace ZalveTec.Systems
{
    public class UISystem : CBSystem
    {
        /// <summary>
        /// Leaves the event system with no selected UI element.
        /// </summary>
        public static void ClearActiveSelection()
        {
            EventSystem.current.SetSelectedGameObject(null);
        }
    }
}
