/*
 * Applies the inspector ShowMouseCursor setting to Unity's cursor visibility once, when the system
 * is initialised.
 */
using UnityEngine;

namespace ZalveTec.Systems
{
    public class ConfigSystem: CBSystem
    {
        public bool ShowMouseCursor = false;

        public override void InitSystem(SystemManager main)
        {
            base.InitSystem(main);

            Debug.Log("Setting showCursor to :" + ShowMouseCursor.ToString());

            Cursor.visible = ShowMouseCursor;
        }
    }
}
