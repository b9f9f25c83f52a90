namespace WelneRel.Core.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Models;

    /// <summary>
    /// Game object that doesn't need to be stateful.
    /// </summary>
    public abstract class BaseViewModel : BasePropertyChanged, IDisposable
    {
        /// <summary>
        /// Immutable id; together with the parent path it forms Path.
        /// </summary>
        private readonly string _id;

        /// <summary>
        /// Whether the path has been evaluated or not.
        /// </summary>
        private bool _pathEvaluated;

        /// <summary>
        /// The path to this element.
        /// </summary>
        private string _path;

        [IgnoreDataMember]
        public readonly GameViewModel Game;

        [IgnoreDataMember]
        public readonly ElementViewModel Parent;

        /// <summary>
        /// Whether the element has been Disposed or not.
        /// </summary>
        public bool IsDisposed;

        /// <summary>
        /// The external children.
        /// </summary>
        internal Dictionary<string, List<BaseViewModel>> ChildPaths;

        public abstract object Clone(ElementViewModel parent, string id);

        public BaseViewModel(GameViewModel game, ElementViewModel parent, string id, string path)
        {
            this.Game = game;
            this.Parent = parent;
            this._id = id;
            this._path = path;

            // Registered while the subclass constructor has not yet run, so the resolver must not
            // depend on subclass fields here.
            this.Game.Resolver.Register(this);
        }

        #region Properties

        /// <summary>
        /// Gets the id of the object.
        /// </summary>
        public string Id
        {
            get
            {
                return this._id;
            }
        }

        /// <summary>
        /// Gets the path to the object.
        /// </summary>
        public string Path
        {
            get
            {
                // Evaluated lazily and only once: the first read turns the stored parent path into
                // the full path, e.g. "a.b" with id "c" gives "a.b.c".
                if (!this._pathEvaluated)
                {
                    // Root element might have no path, for others calculate it
                    if (string.IsNullOrEmpty(this._path))
                    {
                        this._path = this._id;
                    }
                    else
                    {
                        this._path = this._path + "." + this._id;
                    }

                    this._pathEvaluated = true;
                }

                return this._path;
            }
        }

        #endregion Properties

        /// <summary>
        /// Initialize the object.
        /// </summary>
        public virtual void Initialize()
        {
        }

        protected virtual void OnPropertyChanged(string propertyName, object value)
        {
            this.OnPropertyChanged(propertyName);

            // Beyond normal change notification, a trigger with the new value is fired so game
            // rules can react.
            this.Game.Messenger.FireTrigger(this, value, propertyName);
        }

        /// <summary>
        /// Remove object from game.
        /// </summary>
        public virtual void Delete()
        {
            // Deletion goes through the parent, which removes this child.
            this.Parent.Subtract(this);
        }

        public virtual void Dispose()
        {
            // Guarded, so repeated Dispose calls unregister and publish only once.
            if (!this.IsDisposed)
            {
                this.IsDisposed = true;
                this.Game.Resolver.Unregister(this);

                // Path still works after unregistering, so listeners on this path receive the
                // delete.
                this.Game.Messenger.Publish(this.Path, new DeleteMessage { Target = this });
            }
        }

        public override string ToString()
        {
            return this.Path;
        }
    }

    /// <summary>
    /// Base wrapper object around a model, with mutable and possibly client-side only data.
    /// </summary>
    /// <remarks>
    /// All children are injected with their parents and unique identifiers.
    /// </remarks>
    /// <typeparam name="TState">Inner model type</typeparam>
    public abstract class BaseViewModel<TState> : BaseViewModel
        where TState : BaseState
    {
        public TState State;

        public BaseViewModel(GameViewModel game, ElementViewModel parent, string id, string path = null)
            : base(game, parent, id, path)
        {
        }

        public virtual void UpdateState(TState state)
        {
            // Replaces the state reference without raising property changes.
            this.State = state;
        }
    }
}
