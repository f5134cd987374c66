// Stand-in for the StrangeIoC framework: a context with injection, views with mediators,
// commands bound to events and one event dispatcher, with only the members the game calls.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;
using strange.extensions.mediation.impl;

[AttributeUsage(AttributeTargets.Property)]
public class InjectAttribute : Attribute
{
    public readonly object name;
    public InjectAttribute() { }
    public InjectAttribute(object name) { this.name = name; }
}

[AttributeUsage(AttributeTargets.Method)]
public class PostConstructAttribute : Attribute { }

namespace strange.extensions.dispatcher.api
{
    public interface IDispatcher
    {
        void Dispatch(object eventType);
        void Dispatch(object eventType, object data);
    }
}

namespace strange.extensions.dispatcher.eventdispatcher.api
{
    public delegate void EventCallback(IEvent evt);
    public delegate void EmptyCallback();

    public interface IEvent
    {
        object type { get; set; }
        object data { get; set; }
    }

    public interface IEventDispatcher : strange.extensions.dispatcher.api.IDispatcher
    {
        void AddListener(object evt, EventCallback callback);
        void AddListener(object evt, EmptyCallback callback);
        void RemoveListener(object evt, EventCallback callback);
        void RemoveListener(object evt, EmptyCallback callback);
    }
}

namespace strange.extensions.dispatcher.eventdispatcher.impl
{
    public class TmEvent : IEvent
    {
        public object type { get; set; }
        public object data { get; set; }
    }

    public class EventDispatcher : IEventDispatcher
    {
        readonly Dictionary<object, List<Delegate>> listeners = new Dictionary<object, List<Delegate>>();
        internal Action<IEvent> triggerCommands;

        void Add(object evt, Delegate callback)
        {
            if (!listeners.ContainsKey(evt)) listeners[evt] = new List<Delegate>();
            listeners[evt].Add(callback);
        }

        void Remove(object evt, Delegate callback)
        {
            if (listeners.ContainsKey(evt)) listeners[evt].Remove(callback);
        }

        public void AddListener(object evt, EventCallback callback) { Add(evt, callback); }
        public void AddListener(object evt, EmptyCallback callback) { Add(evt, callback); }
        public void RemoveListener(object evt, EventCallback callback) { Remove(evt, callback); }
        public void RemoveListener(object evt, EmptyCallback callback) { Remove(evt, callback); }

        public void Dispatch(object eventType) { Dispatch(eventType, null); }

        public void Dispatch(object eventType, object data)
        {
            IEvent e = new TmEvent { type = eventType, data = data };
            List<Delegate> list;
            if (listeners.TryGetValue(eventType, out list))
            {
                foreach (Delegate d in list.ToArray())
                {
                    if (d is EventCallback) ((EventCallback)d)(e);
                    else ((EmptyCallback)d)();
                }
            }
            if (triggerCommands != null) triggerCommands(e);
        }
    }
}

namespace strange.extensions.context.api
{
    public enum ContextKeys { CONTEXT_DISPATCHER }
    public enum ContextEvent { START }
}

namespace strange.extensions.injector.impl
{
    public class InjectionBinding
    {
        internal readonly Type key;
        internal object name;
        internal Type concrete;
        internal bool singleton;
        internal object value;

        internal InjectionBinding(Type key) { this.key = key; concrete = key; }

        public InjectionBinding To<T>() { concrete = typeof(T); return this; }
        public InjectionBinding ToSingleton() { singleton = true; return this; }
        public InjectionBinding ToValue(object o) { value = o; return this; }
        public InjectionBinding ToName(object n) { name = n; return this; }
    }

    public class InjectionBinder
    {
        readonly List<InjectionBinding> bindings = new List<InjectionBinding>();

        public InjectionBinding Bind<T>()
        {
            InjectionBinding b = new InjectionBinding(typeof(T));
            bindings.Add(b);
            return b;
        }

        public T GetInstance<T>() { return (T)GetInstance(typeof(T), null); }

        internal object GetInstance(Type type, object name)
        {
            InjectionBinding b = bindings.FindLast(x => x.key == type && Equals(x.name, name));
            if (b == null) throw new InvalidOperationException("No binding for " + type.Name + " " + name);
            if (b.value != null) return b.value;
            object o = Activator.CreateInstance(b.concrete);
            if (b.singleton) b.value = o;
            Inject(o, null);
            return o;
        }

        /// <summary>Sets each [Inject] property by type and name (a mediator's view comes from the view itself), then runs [PostConstruct] methods.</summary>
        internal void Inject(object target, object view)
        {
            foreach (PropertyInfo p in target.GetType().GetProperties())
            {
                InjectAttribute a = p.GetCustomAttribute<InjectAttribute>();
                if (a == null) continue;
                p.SetValue(target, view != null && a.name == null && p.PropertyType.IsInstanceOfType(view) ? view : GetInstance(p.PropertyType, a.name));
            }
            foreach (MethodInfo m in target.GetType().GetMethods())
                if (m.GetCustomAttribute<PostConstructAttribute>() != null) m.Invoke(target, null);
        }
    }
}

namespace strange.extensions.mediation.impl
{
    public class View : MonoBehaviour
    {
        internal Mediator mediator;

        protected virtual void Awake()
        {
            // Here only Awake registers the view. StrangeIoC tries again in Start, so a view that
            // wakes before any context exists still gets its mediator there but never gets one
            // here.
            if (MVCSContext.firstContext != null) MVCSContext.firstContext.AddView(this);
        }

        protected virtual void OnDestroy()
        {
            if (mediator != null) mediator.OnRemove();
        }

        /// <summary>Shows or hides the view's GameObject.</summary>
        public virtual void ShowVisible(bool visible)
        {
            gameObject.SetActive(visible);
        }
    }

    public class Mediator : MonoBehaviour
    {
        public virtual void OnRegister() { }
        public virtual void OnRemove() { }
    }

    public class EventMediator : Mediator
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }
    }

    public class MediationBinding
    {
        internal Type mediator;
        public void To<T>() where T : Mediator { mediator = typeof(T); }
    }

    public class MediationBinder
    {
        internal readonly Dictionary<Type, MediationBinding> bindings = new Dictionary<Type, MediationBinding>();

        public MediationBinding Bind<T>() where T : View
        {
            MediationBinding b = new MediationBinding();
            bindings[typeof(T)] = b;
            return b;
        }
    }
}

namespace strange.extensions.command.impl
{
    public class Command
    {
        internal bool retained;
        public void Retain() { retained = true; }
        public virtual void Execute() { }
    }

    /// <summary>
    /// This class has no evt property here, so a command cannot read the event that fired it.
    /// StrangeIoC's EventCommand injects that event.
    /// </summary>
    public class EventCommand : Command
    {
        [Inject(ContextKeys.CONTEXT_DISPATCHER)]
        public IEventDispatcher dispatcher { get; set; }
    }

    public class CommandBinding
    {
        internal readonly List<Type> commands = new List<Type>();
        public CommandBinding To<T>() where T : Command { commands.Add(typeof(T)); return this; }
    }

    public class CommandBinder
    {
        internal readonly Dictionary<object, CommandBinding> bindings = new Dictionary<object, CommandBinding>();
        internal readonly List<Command> retained = new List<Command>();

        public CommandBinding Bind(object eventKey)
        {
            CommandBinding b;
            if (!bindings.TryGetValue(eventKey, out b)) bindings[eventKey] = b = new CommandBinding();
            return b;
        }
    }
}

namespace strange.extensions.signal.impl
{
    /// <summary>
    /// Signal has no members here, whereas the StrangeIoC Signal offers AddListener and Dispatch.
    /// </summary>
    public class Signal { }
}

namespace strange.extensions.context.impl
{
    using strange.extensions.command.impl;
    using strange.extensions.injector.impl;

    public class ContextView : MonoBehaviour
    {
        public MVCSContext context;
    }

    public class MVCSContext
    {
        /// <summary>The running context.</summary>
        public static MVCSContext firstContext;

        public readonly InjectionBinder injectionBinder = new InjectionBinder();
        public readonly MediationBinder mediationBinder = new MediationBinder();
        public readonly CommandBinder commandBinder = new CommandBinder();
        public readonly IEventDispatcher dispatcher;
        public readonly ContextView contextView;

        public MVCSContext(ContextView view)
        {
            contextView = view;
            firstContext = this;
            EventDispatcher d = new EventDispatcher();
            d.triggerCommands = ExecuteCommands;
            dispatcher = d;
            injectionBinder.Bind<IEventDispatcher>().ToValue(dispatcher).ToName(ContextKeys.CONTEXT_DISPATCHER);
            injectionBinder.Bind<IEventDispatcher>().To<EventDispatcher>();
            mapBindings();
            Launch();
        }

        protected virtual void mapBindings() { }

        public virtual void Launch()
        {
            dispatcher.Dispatch(ContextEvent.START);
        }

        void ExecuteCommands(IEvent e)
        {
            CommandBinding b;
            if (!commandBinder.bindings.TryGetValue(e.type, out b)) return;
            foreach (Type t in b.commands)
            {
                Command c = (Command)Activator.CreateInstance(t);
                injectionBinder.Inject(c, null);
                c.Execute();
                if (c.retained) commandBinder.retained.Add(c);
            }
        }

        /// <summary>Injects a waking view, then adds its bound mediator beside it and registers it.</summary>
        internal void AddView(View view)
        {
            injectionBinder.Inject(view, null);
            MediationBinding b;
            if (!mediationBinder.bindings.TryGetValue(view.GetType(), out b)) return;
            Mediator m = (Mediator)view.gameObject.AddComponent(b.mediator);
            injectionBinder.Inject(m, view);
            view.mediator = m;
            m.OnRegister();
        }
    }
}
