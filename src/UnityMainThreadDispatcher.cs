using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This class was made to solve the problem of threads trying to change the Unity's game objects and components.
/// It allows the programmer to enqueue actions to be handled on the main thread before the Update of the current frame.
/// </summary>
public class UnityMainThreadDispatcher : MonoBehaviour
{
    //Queue that handles the methods to execute.
    private static readonly Queue<Action> _executionQueue = new Queue<Action>();

    //Singleton instance for this class
    private static UnityMainThreadDispatcher _instance = null;

    /// <summary>
    /// Handles the queued actions inside a lock statement.
    /// </summary>
    public void Update()
    {
        // The lock is held while actions run, so Enqueue calls from other threads wait until the
        // queue has been drained.
        lock (_executionQueue)
        {
            while (_executionQueue.Count > 0)
            {
                // Actions added on the main thread while draining are run in this same loop,
                // because the lock can be re-entered.
                _executionQueue.Dequeue().Invoke();
            }
        }
    }

    /// <summary>
    /// Locks the queue and adds the IEnumerator to the queue
    /// </summary>
    /// <param name="action">IEnumerator function that will be executed from the main thread.</param>
    public void Enqueue(IEnumerator action)
    {
        lock (_executionQueue)
        {
            _executionQueue.Enqueue(() => {
                // Coroutines run on this component and stop if its GameObject is destroyed.
                StartCoroutine(action);
            });
        }
    }

    /// <summary>
    /// Locks the queue and adds the Action to the queue
    /// </summary>
    /// <param name="action">function that will be executed from the main thread.</param>
    public void Enqueue(Action action)
    {
        // The wrapped action runs during StartCoroutine's first step, in the same Update that
        // dequeues it.
        Enqueue(ActionWrapper(action));
    }

    /// <summary>
    /// To run a Coroutine.
    /// </summary>
    IEnumerator ActionWrapper(Action a)
    {
        a();
        yield return null;
    }

    public static bool Exists()
    {
        return _instance != null;
    }

    /// <summary>
    /// Returns the singleton instance for this class.
    /// </summary>
    public static UnityMainThreadDispatcher Instance()
    {
        // Returns null until an instance has awakened. Exists checks this.
        return _instance;
    }

    /// <summary>
    /// Initializes the singleton instance before any function is called.
    /// </summary>
    void Awake()
    {
        // Later instances leave the first one in place and are not kept across scene loads.
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
    }

    void OnDestroy()
    {
        // A later instance never became the singleton, so its destruction leaves the first.
        if (_instance == this)
        {
            _instance = null;
        }
    }

}
