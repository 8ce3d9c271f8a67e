// Stand-in for the SDKBOX IAP plug-in, a billing service that is not here. There is no store, so
// it answers unpaid, always; only a test's own call of the callbacks stands for a paying store.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Sdkbox
{
    public class Product
    {
        public string name;
    }

    public class Callbacks
    {
        public UnityEvent<bool> onInitialized = new UnityEvent<bool>();
        public UnityEvent<Product> onSuccess = new UnityEvent<Product>();
        public UnityEvent<Product, string> onFailure = new UnityEvent<Product, string>();
        public UnityEvent<Product> onCanceled = new UnityEvent<Product>();
        public UnityEvent<Product[]> onProductRequestSuccess = new UnityEvent<Product[]>();
        public UnityEvent<string> onProductRequestFailure = new UnityEvent<string>();
        public UnityEvent<bool, string> onRestoreComplete = new UnityEvent<bool, string>();
    }

    public class IAP : MonoBehaviour
    {
        public Callbacks callbacks = new Callbacks();

        // A store answers later, not inside the call: here in the next Update.
        private readonly Queue<Action> answers = new Queue<Action>();

        public void purchase(string name)
        {
            answers.Enqueue(() => callbacks.onFailure.Invoke(new Product { name = name }, "nothing can be paid here: no store"));
        }

        public void restore()
        {
            answers.Enqueue(() => callbacks.onRestoreComplete.Invoke(false, "nothing can be restored here: no store"));
        }

        void Update()
        {
            while (answers.Count > 0)
            {
                answers.Dequeue()();
            }
        }
    }
}
