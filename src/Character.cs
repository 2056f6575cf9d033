/*
 * Drives a Spine-animated character by index into the actions name list, along with its particle
 * effects and vertical floating. Act and Act(sequence) start the delayed DelayedAct coroutine. The
 * Complete handler installed in Start then advances queued sequence steps, picks random dance
 * moves while dancing, or returns to idle when finish is set. PlayEffectAt and TargetedPlay aim
 * effect 0 toward the pointer. floatDance and Dance move the transform through the FloatStart and
 * Float coroutines, and most animation calls stop FloatStart first.
 */
using System;
using System.Collections;
using UnityEngine;
using Spine.Unity;
using System.Collections.Generic;
using Spine;

public class Character : ChainableScript
{
    /// <summary>Indexes into actions: 0 idle, 1 walk, 2 happy, 3 sad.</summary>
    public enum Action { IDLE, WALK, HAPPY, SAD }

    /// <summary>
    /// Fetched lazily wherever it is needed, so those methods also work if called before Start.
    /// </summary>
    SkeletonAnimation skan;
    public Coordinator coord;
    /// <summary>
    /// Read by the Complete handler and DelayedAct: when true, switching animation first resets the
    /// skeleton or clears tracks. Each Act call sets it.
    /// </summary>
    bool clear = true;
    
    [HideInInspector]
    public bool startInteraction = false;

    public float delay = 2f;
    public string[] actions;
    public ParticleSystem[] effects;
    public int option = 0;
    public bool play = false;

    Quaternion left;
    Quaternion right;

    /// <summary>
    /// When set and no sequence is queued, a completed animation other than idle sends the
    /// character back to idle.
    /// </summary>
    public bool finish = false;
    /// <summary>
    /// Keeps the last sequence step queued, so it replays on every completion instead of ending.
    /// </summary>
    bool loopEnd = false;

    Vector3 mouse;

    List<int> sequence;

    public float floatSpeed = 2;
    float posY;
    float targetY;
    public float minY = 0f;
    public float maxY = 1f;

    public int[] danceMoves;
    bool dancing;

    bool floating;
    float wave;

    public override void Start()
    {
        skan = GetComponentInChildren<SkeletonAnimation>();
        effects = GetComponentsInChildren<ParticleSystem>();

        right = skan.transform.rotation;
        left = skan.transform.rotation;
        left.y = 180;

        // Runs on every animation completion, including each pass of a looping one, so this is
        // where queued steps advance.
        skan.state.Complete += delegate
        {
            if (dancing)
            {
                int move = UnityEngine.Random.Range(0, danceMoves.Length);
                Act(danceMoves[move]);
                return;
            }

            if (sequence != null && sequence.Count > 0)
            {
                int next = sequence[0];

                if (skan.AnimationName != actions[next])
                {
                    if (clear) skan.skeleton.SetToSetupPose();
                    skan.AnimationState.SetEmptyAnimations(0);
                    skan.AnimationState.ClearTracks();

                    try
                    {
                        skan.AnimationState.SetAnimation(0, actions[next], true);
                    }
                    catch(Exception e)
                    {
                        Debug.LogWarningFormat("{0}@Start: {1}", e.GetType().Name, e.Message);
                    }
                }
                // Example: Act({1,2,3}) plays 1 and queues {2,3}; completions then play 2 and 3.
                // With loopEnd the lone 3 stays queued; otherwise the queue empties and finish may
                // trigger GoIdle.
                if (sequence.Count > 1 || !loopEnd)
                    sequence.RemoveAt(0);
            }
            else
            {
                if (skan.AnimationName == actions[0]) return;

                if (finish)
                    GoIdle();
            }
        };
        GoIdle();

        // A nonzero option hands the coordinator and the option to the child CharacterInteraction,
        // so clicks on this character reach the coordinator.
        if(option != 0)
        {
            CharacterInteraction ci = gameObject.GetComponentInChildren<CharacterInteraction>();
            ci.coord = coord;
            ci.option = option;
        }
    }

    private void StopEffect(int which = -1)
    {
        finish = false;

        if (which < 0) //stop all effects
        {
            foreach (ParticleSystem ps in effects)
            {
                ps.Stop();
            }
            return;
        }

        effects[which].Stop();
    }

    /// <summary>
    /// Starts the walk animation and effect `which` if that effect is not already playing. Given a
    /// target, it then faces the skeleton toward the target and aims the effect at the pointer. A
    /// negative `which` only stops all effects.
    /// </summary>
    private void PlayEffectAt(int which = 0, Vector3? target = null, bool adjustPS = true)
    {
        if(which < 0) //stop all effects
        {
            foreach(ParticleSystem ps in effects)
            {
                ps.Stop();
            }
            return;
        }

        ParticleSystem pS = effects[which];

        if (skan == null) skan = GetComponentInChildren<SkeletonAnimation>();

        if (!pS.isPlaying)
        {
            finish = false;
            if (skan.AnimationName != actions[1])
            {
                try
                {
                    skan.AnimationState.SetAnimation(0, actions[1], true);
                }
                catch(Exception e)
                {
                    Debug.LogWarningFormat("{0}@PlayEffectAt: {1}", e.GetType().Name, e.Message);
                }    
            }
            // Toggling the object off and on before Play restarts the system from a fresh state.
            pS.gameObject.SetActive(false);
            pS.gameObject.SetActive(true);
            pS.Play();
        }
        
        if (target != null)
        {
            Vector3 post = target.Value;
            post.z = skan.transform.position.z;

            // The pointer, not the target, sets the angle; it is raised by 2.6 world units before
            // the angle is measured from the origin.
            mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            mouse.y += 2.6f;
            mouse.z = pS.transform.position.z;

            float ang = Mathf.Rad2Deg * Mathf.Atan2(mouse.y, mouse.x);
            if (ang < 0) ang += 360;
            if (ang > 360) ang -= 360;

            // Angles within 40 degrees of vertical snap to the nearest of 50, 130, 230 or 310. For
            // example, a pointer at (1, -0.6) becomes (1, 2.0), about 63 degrees, which is clamped
            // to 50.
            if (ang >= 0 && ang <= 90 && ang > 50) ang = 50;
            if (ang >= 90 && ang <= 180 && ang < 130) ang = 130;
            if (ang >= 180 && ang <= 270 && ang > 230) ang = 230;
            if (ang >= 270 && ang <= 360 && ang < 310) ang = 310;

            // A target left of x = 0 uses the left rotation and the left-side effect offset.
            skan.transform.SetPositionAndRotation(skan.transform.position, (post.x < 0 ? left : right));
            Vector3 moveTo = new Vector3(post.x < 0 ? -0.5f : 0.3f,
                                        post.x < 0 ? -2.5f : -2.6f,
                                        skan.transform.position.z);

            if(adjustPS) pS.transform.SetPositionAndRotation(moveTo, Quaternion.Euler(0, 0, ang));
        }
    }

    /// <summary>
    /// Sets finish first so a later completion keeps idling. If play is set and not ignored, effect
    /// 0 plays instead of the idle animation.
    /// </summary>
    public void GoIdle(bool ignorePlay = false)
    {
        if (skan == null) skan = GetComponentInChildren<SkeletonAnimation>();

        finish = true;

        StopCoroutine("FloatStart");

        if (!ignorePlay && play)
        {
            PlayEffect();
            return;
        }

        StopEffect();
        if (skan.AnimationName != actions[0])
        {
            try
            {
                skan.AnimationState.SetAnimation(0, actions[0], true);
            }
            catch (Exception e)
            {
                Debug.LogWarningFormat("{0}@GoIdle: {1}", e.GetType().Name, e.Message);
            }
        }
    }

    public IEnumerator DelayedAct(System.Object value)
    {
        yield return new WaitForSeconds(delay);

        if (skan == null) skan = GetComponentInChildren<SkeletonAnimation>();

        // value arrives boxed from StartCoroutine and must be an int index into actions.
        string name = actions[(int)value];

        if (skan.AnimationName != name)
        {
            if(clear) skan.AnimationState.ClearTracks();
            try
            {
                skan.AnimationState.SetAnimation(0, name, true);
            }
            catch (Exception e)
            {
                Debug.LogWarningFormat("{0}@DelayedAct: {1}", e.GetType().Name, e.Message);
            }
        }

        yield return null;
    }

    public void Act(int action, bool loop = true, bool instant = false, bool clear = true)
    {
        StopCoroutine("FloatStart");

        finish = !loop;
        this.clear = clear;

        float holddelay = delay;
        // StartCoroutine runs DelayedAct up to its first yield at once, so it reads the zeroed
        // delay before the next line restores it.
        if (instant) delay = 0;

        StartCoroutine("DelayedAct", action);

        delay = holddelay;
    }

    /// <summary>
    /// Switches animation at once without the coroutine, leaving finish and the stored clear flag
    /// unchanged.
    /// </summary>
    public void ActNow(int action, bool loop = true, bool clear = true)
    {
        if (skan == null) skan = GetComponentInChildren<SkeletonAnimation>();

        StopCoroutine("FloatStart");
        string name = actions[action];
        if (skan.AnimationName != name)
        {
            if (clear) skan.AnimationState.ClearTracks();
            try { 
                skan.AnimationState.SetAnimation(0, name, true); 
            }
            catch (Exception e)
            {
                Debug.LogWarningFormat("{0}@ActNow: {1}", e.GetType().Name, e.Message);
            }
        }
    }

    public void Act(int[] seq, bool loop = true, bool loopEnd = false, bool clear = true)
    {
        finish = !loop;
        this.loopEnd = loopEnd;

        // Copies seq, so the caller's array is untouched. The first index plays after the delay
        // and the rest wait in sequence; an empty seq throws on the index below.
        sequence = new List<int>(seq);
        int action = sequence[0];
        sequence.RemoveAt(0);

        this.clear = clear;
        StartCoroutine("DelayedAct", action);
    }

    public void TargetedPlay(Vector3 target, int action = -1, bool adjustPS = true)
    {
        if (skan == null) skan = GetComponentInChildren<SkeletonAnimation>();

        // A negative action leaves the animation alone and only aims the effect.
        if (action >= 0 && skan.AnimationName != actions[action])
        {
            Act(action);
        }

        PlayEffectAt(0, target, adjustPS);
    }

    public void PlayEffect(int which = 0, bool unique = true)
    {
        if (unique)
        {
            foreach(ParticleSystem ps in effects)
            {
                // Keeps the requested system running only for indexes above 0. For index 0, every
                // system, including 0, is stopped before 0 plays.
                if (which > 0 && which < effects.Length && ps == effects[which])
                    continue;

                ps.Stop();
            }
        }

        // An index beyond the array plays nothing.
        if (effects.Length > 0 && which < effects.Length) effects[which].Play();
    }

    public void StopPlaying(int action = -1)
    {
        if (skan == null) skan = GetComponentInChildren<SkeletonAnimation>();
        StopCoroutine("FloatStart");
        
        if(action >= 0 && skan.AnimationName != actions[action])
        {
            try
            {
                skan.AnimationState.SetAnimation(0, actions[action], true);
            }
            catch (Exception e)
            {
                Debug.LogWarningFormat("{0}@StopPlaying: {1}", e.GetType().Name, e.Message);
            }
        }
        
        foreach (ParticleSystem ps in effects)
        {
            ps.Stop();
        }
    }

    IEnumerator FloatStart(System.Object dance)
    {
        Transform tran = transform;
        Vector3 pos = tran.position;
        bool dan = (bool)dance;

        // Speed scales with the camera's pixel height relative to Global.TargetHeight.
        float speed = floatSpeed * (Camera.main.pixelHeight / Global.TargetHeight);
        // Stops within 0.1 of the target, so a start that is already that close ends at once.
        while (Mathf.Abs(posY - targetY) > 0.1f)
        {
            posY = Mathf.MoveTowards(posY, targetY, speed * Time.deltaTime);
            tran.SetPositionAndRotation(new Vector3(pos.x, posY, pos.z), tran.rotation);
            yield return new WaitForSeconds(0.01f);
        }

        // With dance set, dancing begins only after the float reaches its height.
        if (dan) Dance(false);

        yield return null;
    }

    /// <summary>
    /// Restarts FloatStart from the current height toward maxY or minY.
    /// </summary>
    public void floatDance(bool up = true, bool dance = false)
    {
        Vector3 pos = transform.position;
        posY = pos.y;

        StopCoroutine("FloatStart");

        if (up)
        {
            targetY = maxY;
        }
        else
        {
            targetY = minY;
        }

        StartCoroutine("FloatStart", dance);
    }

    IEnumerator Float(float strength = 0.05f)
    {
        floating = true;
        Transform tran = transform;
        Vector3 pos = tran.position;
        posY = pos.y;

        float boost = Screen.currentResolution.height / Global.TargetHeight;

        while (floating)
        {
            // Eases posY toward a sine wave around the starting height. wave grows by 0.01 per
            // step, so a full cycle takes about 628 steps.
            posY = Mathf.MoveTowards(posY, pos.y + Mathf.Sin(wave) * strength * boost, floatSpeed * boost * Time.deltaTime);
            tran.SetPositionAndRotation(new Vector3(pos.x, posY, pos.z), tran.rotation);
            wave += 0.01f;
            yield return new WaitForSeconds(boost * 0.004f);
        }

        floating = false;

        yield return null;
    }

    internal void Dance(bool stop = false, bool force = false)
    {
        if (force || !stop)
        {
            int move = UnityEngine.Random.Range(0, danceMoves.Length);
            Act(danceMoves[move], true, false, false);
        }

        // While dancing is set, the Complete handler picks a new random move on each completion.
        dancing = !stop;

        // Float starts only once; a running Float keeps its own starting height.
        if (!stop && !floating)
        {
            wave = 0;
            StartCoroutine("Float", 0.5f);
        }
    }
}
