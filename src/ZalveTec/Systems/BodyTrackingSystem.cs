/*
 * Holds the tracker assigned to the head and to each hand, and routes set and reset requests to
 * them by body part. A body part with no case here is ignored by both methods.
 */
using ZalveTec.Systems;
using UnityEngine;

namespace ZalveTec.Systems
{
    public class BodyTrackingSystem : CBSystem
    {
        public BodyTracker HeadTracker;
        public BodyTracker RightHandTracker;
        public BodyTracker LeftHandTracker;

        /// <summary>
        /// Passing null clears the slot, and ResetTracker then skips it.
        /// </summary>
        public void SetTracker(ZalveTec.Utils.HumanBodyParts type, BodyTracker tracker)
        {
            switch (type)
            {
                case ZalveTec.Utils.HumanBodyParts.Head:
                    // An earlier head tracker is replaced without being reset.
                    this.HeadTracker = tracker;
                    break;
                case ZalveTec.Utils.HumanBodyParts.LeftHand:
                    this.LeftHandTracker = tracker;
                    break;
                case ZalveTec.Utils.HumanBodyParts.RightHand:
                    this.RightHandTracker = tracker;
                    break;
            }
        }

        /// <summary>
        /// The reset is handed to the assigned tracker's own ResetTracker; an empty slot makes this
        /// do nothing.
        /// </summary>
        public void ResetTracker(ZalveTec.Utils.HumanBodyParts type)
        {
            switch (type)
            {
                case ZalveTec.Utils.HumanBodyParts.Head:
                    if (this.HeadTracker != null)
                    {
                        this.HeadTracker.ResetTracker();
                    }
                    break;
                case ZalveTec.Utils.HumanBodyParts.LeftHand:
                    if (this.LeftHandTracker != null)
                    {
                        this.LeftHandTracker.ResetTracker();
                    }
                    break;
                case ZalveTec.Utils.HumanBodyParts.RightHand:
                    if (this.RightHandTracker != null)
                    {
                        this.RightHandTracker.ResetTracker();
                    }
                    break;
            }

        }

       
        
    }
}
