/*
 * Counts the holders of one asset and queues callbacks until it loads, working with the Bundles
 * singleton, which loads, unloads and runs the unload queue. Retrieve adds a holder, cancels any
 * pending unload and starts loading the asset and its dependencies if no load is running. The
 * status setter then answers every queued callback at once. Release drops a holder and, once none
 * are left, unloads at once or queues the asset to unload after survivalTime seconds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SELSAVIO.AssetBundles
{
    /// <summary>
    /// One asset by name and type: who holds it, who waits for it, and where it stands.
    /// Setting status to Loaded or Error hands the asset (or null) to the waiting callbacks;
    /// UnLoaded drops it.
    /// </summary>
    public class AssetRef
    {
        public enum Location
        {
            Remote,
            Local,
        }

        public enum Status
        {
            None,
            Loading,
            Loaded,
            Error,
            UnLoaded,
        }

        public string name;
        public Type type;
        public string proxyName;
        public UnityEngine.Object asset;
        public Location location;

        // Seconds the asset stays after its last holder released it
        public float survivalTime = 30f;
        /// <summary>
        /// The Time.time at which a queued unload falls due, set in Release.
        /// </summary>
        public float unloadTime;

        // Stands for this asset as the holder of the assets it depends on
        public UnityEngine.Object DummyObj;

        /// <summary>
        /// Callbacks waiting for the load to end, cleared each time they are answered.
        /// </summary>
        public List<Action<UnityEngine.Object>> Handlers = new List<Action<UnityEngine.Object>>();

        /// <summary>
        /// Each object counts once, however often it calls Retrieve.
        /// </summary>
        private List<UnityEngine.Object> holders = new List<UnityEngine.Object>();

        private AssetRef[] deps;

        private Status _status = Status.None;

        public AssetRef(UnityEngine.Object obj, string name, Type type, string proxyName)
        {
            this.name = name;
            this.type = type;
            this.proxyName = proxyName;
            DummyObj = new UnityEngine.Object();
        }

        public Status status
        {
            get { return _status; }
            set
            {
                _status = value;
                if (value == Status.Loaded || value == Status.Error)
                {
                    // Copied and cleared before the calls, so a callback that calls Retrieve again
                    // is queued for the next load instead of running in this loop; Error gives
                    // each callback null.
                    var handlers = Handlers.ToArray();
                    Handlers.Clear();
                    foreach (var handler in handlers)
                    {
                        handler(value == Status.Loaded ? asset : null);
                    }
                }
                else if (value == Status.UnLoaded)
                {
                    // UnLoaded unloads the asset and lets go of every dependency this asset held
                    // through DummyObj.
                    Singleton<Bundles>.Instance.RemoveFromUnLoadQueue(this);
                    Singleton<Bundles>.Instance.UnLoad(this);
                    if (deps != null)
                    {
                        foreach (var dep in deps)
                        {
                            if (dep != null) dep.Release(DummyObj);
                        }
                    }
                }
            }
        }

        public void Retrieve(UnityEngine.Object obj, Action<UnityEngine.Object> callBack)
        {
            if (!holders.Contains(obj))
            {
                holders.Add(obj);
            }
            Singleton<Bundles>.Instance.RemoveFromUnLoadQueue(this);
            // Already loaded: the callback runs at once and nothing is queued.
            if (_status == Status.Loaded)
            {
                callBack(asset);
                return;
            }
            Handlers.Add(callBack);
            if (_status != Status.Loading)
            {
                // Set on the field, not the property, so no callbacks fire; None, Error and
                // UnLoaded all start a new load here.
                _status = Status.Loading;
                // Dependencies are asked for before the asset itself.
                deps = Singleton<Bundles>.Instance.LoadDeps(this, null);
                Singleton<Bundles>.Instance.Load(this);
            }
        }

        public void Release(UnityEngine.Object obj)
        {
            // Removing an object that was not a holder changes nothing, yet the checks below still
            // run.
            holders.Remove(obj);
            if (holders.Count > 0)
            {
                return;
            }
            if (survivalTime <= 0)
            {
                status = Status.UnLoaded;
            }
            else
            {
                // Example: released at Time.time 100 with survivalTime 30, the asset falls due to
                // unload at 130 unless a Retrieve comes first.
                unloadTime = Time.time + survivalTime;
                Singleton<Bundles>.Instance.AddToUnLoadQueue(this);
            }
        }
    }
}
