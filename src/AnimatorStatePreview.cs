/*
 * Plays or cross-fades states on an assigned Animator by state name.
 */
using UnityEngine;
using System.Collections.Generic;

using UnityEngine.UI;

public class AnimatorStatePreview : MonoBehaviour {
    public Animator targetAnimator;

        public List<string> stateList = new List<string>();

        public List<AnimationClip> animationClips = new List<AnimationClip>();

        public float crossfadeTime = 0.5f;

        public void PlayState(string stateName)
        {
            targetAnimator.Play(stateName);
        }
        /// <summary>
        /// transitionDuration is passed straight to Animator.CrossFade, which reads it as a
        /// fraction of the state's length.
        /// </summary>
        public void CrossState(string stateName, float transitionDuration)
        {
            targetAnimator.CrossFade(stateName, transitionDuration);
        }

        /// <summary>
        /// Returns the text after the last '/'. Only when there is no '/' does it cut after the
        /// last '\'. For example, "a\b/c.png" gives "c.png" and "x\y.anim" gives "y.anim".
        /// </summary>
        static string GetFileName(string source)
        {
            if (source.LastIndexOf("/") != -1)
            {
                source = source.Substring(source.LastIndexOf("/") + 1);
            }
            else if (source.LastIndexOf("\\") != -1)
            {
                source = source.Substring(source.LastIndexOf("\\") + 1);
            }
            return source;
        }

        public static List<T> GetSelectedTypeObject<T>() where T : Object
        {
            List<T> copies = new List<T>();
            return copies;
        }
}
