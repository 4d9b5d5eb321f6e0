// Stand-in for Microsoft.Xaml.Behaviors.Wpf (not served here): Behavior and Behavior<T>, written from
// the callers in 006 (AssociatedObject, OnAttached, OnDetaching, dependency properties of their own).
// A behaviour is a Freezable so that it takes part in the inheritance context of the element it is
// attached to (its bindings see that element's DataContext).
using System;
using System.Windows;
using System.Windows.Media.Animation;

namespace Microsoft.Xaml.Behaviors;

public abstract class Behavior : Animatable
{
    private readonly Type associatedType;
    private DependencyObject associatedObject;

    internal Behavior(Type associatedType)
    {
        this.associatedType = associatedType;
    }

    protected DependencyObject AssociatedObject
    {
        get
        {
            ReadPreamble();
            return associatedObject;
        }
    }

    /// <summary>Attaches to <paramref name="dependencyObject"/>; it must be of the behaviour's type.</summary>
    public void Attach(DependencyObject dependencyObject)
    {
        if (ReferenceEquals(dependencyObject, associatedObject))
        {
            return;
        }

        if (associatedObject != null)
        {
            throw new InvalidOperationException("The behavior is already attached to another object.");
        }

        if (dependencyObject != null && !associatedType.IsInstanceOfType(dependencyObject))
        {
            throw new InvalidOperationException(
                $"{GetType().Name} can only be attached to a {associatedType.Name}, not to a {dependencyObject.GetType().Name}.");
        }

        WritePreamble();
        associatedObject = dependencyObject;
        WritePostscript();
        OnAttached();
    }

    public void Detach()
    {
        OnDetaching();
        WritePreamble();
        associatedObject = null;
        WritePostscript();
    }

    protected virtual void OnAttached()
    {
    }

    protected virtual void OnDetaching()
    {
    }

    protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType());
}

public abstract class Behavior<T> : Behavior where T : DependencyObject
{
    protected Behavior() : base(typeof(T))
    {
    }

    protected new T AssociatedObject => (T)base.AssociatedObject;
}
