using UnityEngine;

namespace GUI_Panels
{
    /// <summary>
    /// Loading overlay: hidden at start, shown when a load starts and never hidden again here.
    /// </summary>
    public class GUI_PanelLoader : EventListener
    {
        public GameObject Content;

        public override void Awake()
        {
            base.Awake();
            this.Content.SetActive(false);
        }

        public override void OnEvent(System.Object Sender, EventManager.Events TypeOfEvent, System.Object Param)
        {
            switch (TypeOfEvent)
            {
                case EventManager.Events.LoadLevelStart:
                    Content.SetActive(true);
                    break;
            }
        }
    }
}
