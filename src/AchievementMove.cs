/*
 * Forwards animation-finished callbacks from this object to the CAchievement singleton's matching
 * handlers.
 */
using UnityEngine;

public class AchievementMove : MonoBehaviour {
    public void AnimationLastFinish()
    {
        CAchievement.Inst().AnimationLastFinish();
    }
    public void AnimationNextFinish()
    {
        CAchievement.Inst().AnimationNextFinish();      
    }
}
