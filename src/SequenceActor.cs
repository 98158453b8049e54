/*
 * Runs a queued chain of delays and callbacks on a temporary GameObject: CreateActor starts the
 * RunSteps coroutine at once, Delay and Event enqueue steps, and after the last step the object
 * destroys itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 按顺序执行的延时和事件:SequenceActor.CreateActor().Delay(1.5f).Event(...)
/// </summary>
public class SequenceActor : MonoBehaviour
{
    private readonly Queue<object> mSteps = new Queue<object>();

    public static SequenceActor CreateActor()
    {
        SequenceActor actor = new GameObject("SequenceActor").AddComponent<SequenceActor>();
        actor.StartCoroutine(actor.RunSteps());
        return actor;
    }

    public SequenceActor Delay(float seconds)
    {
        mSteps.Enqueue(seconds);
        return this;
    }

    public SequenceActor Event(Action action)
    {
        mSteps.Enqueue(action);
        return this;
    }

    private IEnumerator RunSteps()
    {
        // 第一帧之后才开始,让调用方先排好所有步骤
        yield return null;
        while (mSteps.Count > 0)
        {
            object step = mSteps.Dequeue();
            // Floats are waits in seconds; anything else is cast to Action, so only Delay and
            // Event should fill the queue.
            if (step is float)
            {
                yield return new WaitForSeconds((float)step);
            }
            else
            {
                ((Action)step)();
            }
        }
        Destroy(gameObject);
    }
}
