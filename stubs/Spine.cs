// Stand-in for the Spine runtime (skeletal animation): plays named animations on the virtual clock and
// calls the complete listeners when one ends. Durations come from the skeleton data's `animations`.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class AnimationState
    {
        public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);
    }
}

public class AtlasAsset : UnityEngine.Object
{
    public Material[] materials;
}

public class SkeletonDataAsset : UnityEngine.Object
{
    public AtlasAsset atlasAsset;
    public Dictionary<string, float> animations = new Dictionary<string, float>();
}

public class SkeletonAnimation : MonoBehaviour
{
    public SkeletonDataAsset skeletonDataAsset;
    readonly Spine.AnimationState m_State = new Spine.AnimationState();
    Spine.AnimationState.CompleteDelegate m_Complete;
    string m_Animation;
    bool m_Loop;
    float m_Time;
    int m_Loops;

    /// <summary>
    /// Only stops the current animation, without calling the complete listeners; in spine-unity,
    /// Reset rebuilds the skeleton and its animation state from skeletonDataAsset.
    /// </summary>
    public void Reset()
    {
        m_Animation = null;
    }

    public void SetAnim(string animationName, bool loop)
    {
        m_Animation = animationName;
        m_Loop = loop;
        m_Time = 0f;
        m_Loops = 0;
    }

    public void AddCompleteListener(Spine.AnimationState.CompleteDelegate callback)
    {
        m_Complete += callback;
    }

    void Update()
    {
        if (m_Animation == null)
        {
            return;
        }
        float duration = 0f;
        if (skeletonDataAsset != null)
        {
            skeletonDataAsset.animations.TryGetValue(m_Animation, out duration);
        }
        m_Time += Time.deltaTime;
        if (m_Time >= duration)
        {
            m_Loops++;
            if (m_Loop && duration > 0f)
            {
                m_Time -= duration;
            }
            else
            {
                m_Animation = null;
            }
            if (m_Complete != null)
            {
                m_Complete(m_State, 0, m_Loops);
            }
        }
    }
}
