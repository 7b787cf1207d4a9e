/*
 * Builds a legacy clip of blend-shape weights from a lip-sync text table and plays it on an
 * Animation component. CreateAnimation reads phoneme names and times from the rows marked P. It
 * keys one curve per entry of the model's blend list and binds each curve to the matching blend
 * shape of the model's mesh. Play adds and starts the clip under the name lipsync, and Stop
 * removes it.
 */
using UnityEngine;


namespace ZalveTec.LipSync
{
    public class RuntimeLipSyncAnimator : MonoBehaviour
    {
        public Animation Animator;
        public ZalveTec.LipSync.LipSyncModel LipSyncModel;
        /// <summary>
        /// This is the weight given to full-shape keyframes; keys that close a shape use zero
        /// instead.
        /// </summary>
        public float AnimationStrength;

        /// <summary>
        /// Set only once Play has added and started a clip, so Stop does nothing before that or
        /// when called twice.
        /// </summary>
        private bool isPlaying;

        public void Play(TextAsset lipsyncData)
        {
            if (lipsyncData == null)
            {
                return;
            }

            AnimationClip animation = CreateAnimation(lipsyncData);
            Animator.AddClip(animation, "lipsync");
            Animator.Play("lipsync");
            isPlaying = true;
        }

        public void Stop()
        {
            if (isPlaying)
            {
                Animator.Stop();
                Animator.RemoveClip("lipsync");
                isPlaying = false;
            }
        }

        public AnimationClip CreateAnimation(TextAsset lipsyncData)
        {
            AnimationClip clip = new AnimationClip();
            // Runtime SetCurve and the legacy Animation component both need a legacy clip.
            clip.legacy = true;
            clip.name = lipsyncData.name;
            clip.wrapMode = WrapMode.Once;

            // Both arrays use the same row filter, so index i in each describes the same row.
            string[] phonemes = ExtractPhonemes(lipsyncData);
            float[] timings = ExtractTimings(lipsyncData);

            // Curve i drives the blend shape named by blend list entry i, and GetAdjustedBlend
            // results are used directly as curve indexes.
            AnimationCurve[] curves = new AnimationCurve[LipSyncModel.GetBlendList().Count];
            for (int curveIndex = 0; curveIndex < curves.Length; curveIndex++)
            {
                curves[curveIndex] = new AnimationCurve();
            }

            string lastPhoneme = string.Empty;
            // Seconds a shape takes to ramp in or out. For example, A at 0.5, B at 0.55 and rest
            // at 1.0 give curve A full at 0.4 and zero at 0.55. Curve B is zero at 0.5, full at
            // 0.55, held to 0.9 and zero at 1.0.
            float transitionTiming = 0.1f;

            for (int phonemeIndex = 0; phonemeIndex < phonemes.Length; phonemeIndex++)
            {
                // Only the first row sees an empty last phoneme, unless a row's name is itself
                // empty.
                if (lastPhoneme == string.Empty)
                {
                    if (phonemes[phonemeIndex] == "rest")
                    {
                        // Do nothing - it's rest to silence, and we're already silent

                    }
                    else
                    {
                        // A first sound gets its full-weight key 0.1 s before its time, or at zero
                        // when that would be negative, with no zero key before it.
                        if (timings[phonemeIndex] == 0f)
                        {
                            AddKeyframe(curves, 0.00f, LipSyncModel.GetAdjustedBlend(phonemes[phonemeIndex]));
                        }

                        // Silence to sound change - need two keyframes to indicate transition to new sound
                        if (timings[phonemeIndex] - transitionTiming <= 0f)
                        {
                            AddKeyframe(curves, 0.00f, LipSyncModel.GetAdjustedBlend(phonemes[phonemeIndex]));
                        }
                        else
                        {
                            AddKeyframe(curves, timings[phonemeIndex] - transitionTiming, LipSyncModel.GetAdjustedBlend(phonemes[phonemeIndex]));
                        }
                    }
                }
                else if (phonemes[phonemeIndex] == "rest")
                {
                    // Sound to silence change - need two keyframes to indicate transition to silence
                    if (timings[phonemeIndex] - transitionTiming > timings[phonemeIndex - 1])
                    {
                        // The previous shape is held until the ramp starts, but only if that is
                        // after the previous row's time; it then drops to zero at the rest time.
                        AddKeyframe(curves, timings[phonemeIndex] - transitionTiming, LipSyncModel.GetAdjustedBlend(phonemes[phonemeIndex-1]));
                    }
                    AddKeyframe(curves, timings[phonemeIndex], LipSyncModel.GetAdjustedBlend(phonemes[phonemeIndex - 1]), 0f);

                }
                else
                {
                    // After a sound, the previous shape is ramped out just as before a rest; after
                    // a rest it is already at zero.
                    if (lastPhoneme != "rest")
                    {
                        // Sound change to sound change - need two keyframes to indicate transition to silence and then 
                        // two more to go to new value
                        if (timings[phonemeIndex] - transitionTiming > timings[phonemeIndex - 1])
                        {
                            AddKeyframe(curves, timings[phonemeIndex] - transitionTiming, LipSyncModel.GetAdjustedBlend(phonemes[phonemeIndex - 1]));
                        }
                        AddKeyframe(curves, timings[phonemeIndex], LipSyncModel.GetAdjustedBlend(phonemes[phonemeIndex - 1]), 0f);

                    }
                    // The new shape starts from zero 0.1 s before its time, or at the previous
                    // row's time when rows are closer than that, and is full at its own time.
                    if (timings[phonemeIndex] - transitionTiming > timings[phonemeIndex - 1])
                    {
                        AddKeyframe(curves, timings[phonemeIndex] - transitionTiming, LipSyncModel.GetAdjustedBlend(phonemes[phonemeIndex]), 0f);
                    }
                    else
                    {
                        AddKeyframe(curves, timings[phonemeIndex - 1], LipSyncModel.GetAdjustedBlend(phonemes[phonemeIndex]), 0f);
                    }
                    AddKeyframe(curves, timings[phonemeIndex], LipSyncModel.GetAdjustedBlend(phonemes[phonemeIndex]));
                }

                // Rows are used in file order and nothing sorts them; each time is compared only
                // with the row before it.
                lastPhoneme = phonemes[phonemeIndex];
            }


            for (int curveIndex = 0; curveIndex < curves.Length; curveIndex++)
            {
                // An empty path binds to the GameObject holding the Animation component, so the
                // SkinnedMeshRenderer must sit on that same object.
                clip.SetCurve(
                        string.Empty,
                        typeof(SkinnedMeshRenderer),
                        GetPropertyName(LipSyncModel.blendShapeMesh, LipSyncModel.GetBlendList()[curveIndex]),
                        curves[curveIndex]);
            }

            clip.EnsureQuaternionContinuity();

            return clip;
        }

        private void AddKeyframe(AnimationCurve[] animationCurves, float time, int blend)
        {
            AddKeyframe(animationCurves, time, blend, AnimationStrength);
        }

        private void AddKeyframe(AnimationCurve[] animationCurves, float time, int blend, float animationStrength)
        {
            Keyframe key = new Keyframe(time, animationStrength, 0f, 0f);
            key.tangentMode = 0;
            animationCurves[blend].AddKey(key);
        }

        private static string GetPropertyName(SkinnedMeshRenderer meshRenderer, int blend)
        {
            // Without a mesh the error is logged and an empty property name goes to SetCurve.
            if (meshRenderer == null)
            {
                Debug.LogError("LipSync MeshRenderer not linked!");
                return string.Empty;
            }

            // The blendShape.<name> property is how a clip addresses a skinned mesh's blend-shape
            // weight.
            return "blendShape." + meshRenderer.sharedMesh.GetBlendShapeName(blend);
        }

        private static string[] ExtractPhonemes(TextAsset lipsyncData)
        {
            string[] lines = lipsyncData.text.Split('\n');

            System.Collections.Generic.List<string> phonemeLines = new System.Collections.Generic.List<string>();

            // The first line is always skipped, and only rows whose first field is exactly P
            // count. For example, the row P,AA,0.35 yields AA.
            for (int x = 1; x < lines.Length; x++)
            {
                string[] csvLine = lines[x].Split(',');
                if (csvLine[0] == "P")
                {
                    phonemeLines.Add(lines[x]);
                }
            }

            string[] phonemes = new string[phonemeLines.Count];

            for (int x = 0; x < phonemeLines.Count; x++)
            {
                string[] csvLine = phonemeLines[x].Split(',');
                // A P row with fewer than two fields throws here; Trim also drops a trailing
                // carriage return.
                phonemes[x] = csvLine[1].Trim();
            }

            return phonemes;
        }

        private static float[] ExtractTimings(TextAsset lipsyncData)
        {
            string[] lines = lipsyncData.text.Split('\n');

            System.Collections.Generic.List<string> phonemeLines = new System.Collections.Generic.List<string>();

            for (int x = 1; x < lines.Length; x++)
            {
                string[] csvLine = lines[x].Split(',');
                if (csvLine[0] == "P")
                {
                    phonemeLines.Add(lines[x]);
                }
            }

            float[] timings = new float[phonemeLines.Count];

            for (int x = 0; x < phonemeLines.Count; x++)
            {
                // The third field is the key time in seconds, and a P row with fewer than three
                // fields throws.
                string[] csvLine = phonemeLines[x].Split(',');
                // Timings are written with a dot, whatever the device's culture; bad text throws.
                timings[x] = float.Parse(csvLine[2].Trim(), System.Globalization.CultureInfo.InvariantCulture);
            }

            return timings;
        }

    }
}
