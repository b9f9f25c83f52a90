/*
 * An in-process publish/subscribe hub keyed by the message's compile-time type. Subscribe
 * registers a handler for one type and id, and GlobalSubscribe registers one for a type across
 * every id. Both keep the handler only through a WeakReference and return a Token that holds it
 * strongly, so a subscription lasts only while its token is reachable. Publish collects the
 * matching live handlers under the locks and queues removal of entries whose handler was
 * collected. It runs everything after the locks are released, so handlers may subscribe,
 * unsubscribe or publish without deadlock. Two separate locks guard the global and id-keyed
 * tables.
 */
using System;
using System.Collections.Generic;
using WelneRel.Core.ViewModels;

namespace WelneRel.Core.Models
{
    public class Messenger : IDisposable
    {
        private readonly object _globalLock = new object();
        private readonly object _lock = new object();
        private readonly Dictionary<Type, List<GlobalSubscriber>> _globalSubscriber = new Dictionary<Type, List<GlobalSubscriber>>();
        private readonly Dictionary<Type, Dictionary<string, List<Subscriber>>> _subscribers = new Dictionary<Type, Dictionary<string, List<Subscriber>>>();
        /// <summary>
        /// Holds RunOnNextUpdate tokens strongly until their one-shot handler has fired, so the
        /// weakly held handlers are not collected in the meantime.
        /// </summary>
        private readonly List<object> _nextUpdate = new List<object>();
        /// <summary>
        /// The opaque handle returned by the subscribe methods. Exactly one of GlobalSubscriber and
        /// Subscriber is set, and Handler pins the delegate that the weak reference points at.
        /// </summary>
        private class Token
        {
            public GlobalSubscriber GlobalSubscriber;
            public Subscriber Subscriber;
            public object Handler;
        }
        private class GlobalSubscriber
        {
            public readonly Type Type;
            public readonly WeakReference Reference;

            public GlobalSubscriber(Type type, object reference)
            {
                Type = type;
                Reference = new WeakReference(reference);
            }
        }
        private class Subscriber
        {
            public readonly Type Type;
            public readonly string Id;
            public readonly WeakReference Reference;

            public Subscriber(string id, Type type, object reference)
            {
                Type = type;
                Id = id;
                Reference = new WeakReference(reference);
            }
        }

        /// <summary>
        /// Calls action once on the next UpdateMessage, then unsubscribes. The messenger keeps the
        /// token until that message arrives, so the handler stays alive.
        /// </summary>
        public void RunOnNextUpdate(Action<UpdateMessage> action)
        {
            object token = null;
            // The closure captures token, which is assigned only after Subscribe returns. The null
            // check skips unsubscribing if a message arrives before that assignment.
            token = Subscribe<UpdateMessage>(message =>
            {
                action(message);
                if (token != null)
                {
                    Unsubscribe(token);
                    lock (_nextUpdate)
                        _nextUpdate.Remove(token);
                }
            });
            lock (_nextUpdate)
                _nextUpdate.Add(token);
        }

        internal void FireTrigger(object value, string propertyName)
        {
            string path = propertyName;
            Publish(path, new TriggerMessage() { Path = path, Value = value });
        }

        internal void FireTrigger(BaseViewModel target, object value, string propertyName)
        {
            // Example: target.Path a.b with propertyName c publishes on id a.b.c; an empty
            // propertyName publishes on a.b alone.
            string path = string.IsNullOrEmpty(propertyName) ? target.Path : target.Path + "." + propertyName;
            Publish(path, new TriggerMessage() { Path = path, Target = target, Value = value });
        }

        public object GlobalSubscribe<T>(Action<string, T> callback)
        {
            // Wrapped as Action<string, object> so Publish can call it without knowing T; the cast
            // back to T happens here.
            Action<string, object> handler = (i, o) =>
                                                 {
                                                     callback((string)i, (T)o);
                                                 };
            GlobalSubscriber subscriber = new GlobalSubscriber(typeof(T), handler);
            lock (_globalLock)
            {
                List<GlobalSubscriber> subscribers;
                // Lists are created lazily per type and sized for a single subscriber.
                if (!_globalSubscriber.TryGetValue(subscriber.Type, out subscribers))
                    _globalSubscriber[subscriber.Type] = subscribers = new List<GlobalSubscriber>(1);
                subscribers.Add(subscriber);
            }
            return new Token() { GlobalSubscriber = subscriber, Handler = handler };
        }

        public object Subscribe<T>(Action<T> callback)
        {
            return Subscribe(string.Empty, callback);
        }

        public object Subscribe<T>(string id, Action<T> callback)
        {
            // A null id is treated as the empty id, the same one used by the id-less Subscribe and
            // Publish overloads.
            if (id == null)
                id = string.Empty;

            Action<object> handler = o =>
                                         {
                                             callback((T)o);
                                         };
            Subscriber subscriber = new Subscriber(id, typeof(T), handler);
            lock (_lock)
            {
                Dictionary<string, List<Subscriber>> dictionary;
                if (!_subscribers.TryGetValue(subscriber.Type, out dictionary))
                    _subscribers[subscriber.Type] = dictionary = new Dictionary<string, List<Subscriber>>();

                List<Subscriber> subscribers;
                if (!dictionary.TryGetValue(id, out subscribers))
                    dictionary[id] = subscribers = new List<Subscriber>(1);
                subscribers.Add(subscriber);
            }
            return new Token() { Subscriber = subscriber, Handler = handler };
        }

        public void Unsubscribe(object handle)
        {
            // Handles that are null or not Tokens are ignored, as are tokens whose entry is
            // already gone, so unsubscribing twice has no further effect.
            Token token = handle as Token;
            if (token != null)
            {
                if (token.Subscriber != null)
                {
                    lock (_lock)
                    {
                        Dictionary<string, List<Subscriber>> dictionary;
                        List<Subscriber> subscribers;
                        if (_subscribers.TryGetValue(token.Subscriber.Type, out dictionary) && dictionary.TryGetValue(token.Subscriber.Id, out subscribers))
                            subscribers.Remove(token.Subscriber);
                    }
                }
                else
                {
                    lock (_globalLock)
                    {
                        List<GlobalSubscriber> subscribers;
                        if (_globalSubscriber.TryGetValue(token.GlobalSubscriber.Type, out subscribers))
                            subscribers.Remove(token.GlobalSubscriber);
                    }
                }
            }
        }

        public void Publish<T>(T message)
        {
            Publish(string.Empty, message);
        }

        public void Publish<T>(string id, T message)
        {
            // A null id delivers to nobody, not even global subscribers.
            if (id == null)
                return;
            // Matching uses typeof(T), the static type at the call site. A message published as
            // its own derived type does not reach subscribers of a base type.
            Type messageType = typeof(T);
            // Deliveries and cleanups are queued here and run after both locks are released. This
            // also keeps the lists from changing while they are enumerated.
            List<System.Action> builders = new List<System.Action>();
            lock (_globalLock)
            {
                List<GlobalSubscriber> subscribers;
                if (_globalSubscriber.TryGetValue(messageType, out subscribers))
                {
                    foreach (GlobalSubscriber subscriber in subscribers)
                    {
                        if (subscriber == null)
                            continue;

                        if (subscriber.Reference.IsAlive)
                        {
                            Action<string, object> callback = subscriber.Reference.Target as Action<string, object>;
                            if (callback != null)
                                builders.Add(() =>
                                                 {
                                                     callback(id, message);
                                                 });
                        }
                        else
                        {
                            // Copied for the closure. The removal is queued rather than done now
                            // because the list is being enumerated.
                            GlobalSubscriber temp = subscriber;
                            builders.Add(() =>
                                             {
                                                 // Runs after the lock is released, so it takes it again.
                                                 lock (_globalLock)
                                                     subscribers.Remove(temp);
                                             });
                        }
                    }
                }
            }

            lock (_lock)
            {
                Dictionary<string, List<Subscriber>> dictionary;
                if (_subscribers.TryGetValue(messageType, out dictionary))
                {
                    List<Subscriber> subscribers;
                    if (dictionary.TryGetValue(id, out subscribers))
                    {
                        foreach (Subscriber subscriber in subscribers)
                        {
                            if (subscriber == null)
                                continue;

                            if (subscriber.Reference.IsAlive)
                            {
                                Action<object> callback = subscriber.Reference.Target as Action<object>;
                                if (callback != null)
                                    builders.Add(() =>
                                                     {
                                                         callback(message);
                                                     });
                            }
                            else
                            {
                                // The same deferred cleanup for id-keyed subscribers, taking _lock
                                // again when it runs.
                                Subscriber temp = subscriber;
                                builders.Add(() =>
                                                 {
                                                     lock (_lock)
                                                         subscribers.Remove(temp);
                                                 });
                            }
                        }
                    }
                }
            }

            // Global handlers run first, then id handlers, each in subscription order. An
            // exception from a handler stops the remaining ones.
            foreach (System.Action action in builders)
            {
                action();
            }
        }

        public void Dispose()
        {
            // Clearing drops every subscription; existing tokens can still be passed to
            // Unsubscribe, with no effect.
            lock (_globalLock)
            {
                _globalSubscriber.Clear();
            }
            lock (_lock)
            {
                _subscribers.Clear();
            }
        }
    }
}
