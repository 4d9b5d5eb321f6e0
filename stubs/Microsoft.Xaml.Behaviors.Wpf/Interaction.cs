// Stand-in for Microsoft.Xaml.Behaviors.Wpf (not served here): the Interaction.Behaviors attached
// collection through which XAML attaches behaviours to an element. A behaviour added to the collection
// is attached to the collection's element; a removed one is detached.
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;

namespace Microsoft.Xaml.Behaviors;

public static class Interaction
{
    // The XAML name is "Behaviors"; the property is registered under another name so that XAML goes
    // through GetBehaviors (which creates the collection) instead of setting the property.
    private static readonly DependencyProperty BehaviorsProperty =
        DependencyProperty.RegisterAttached("ShadowBehaviors", typeof(BehaviorCollection), typeof(Interaction),
                                            new PropertyMetadata(null));

    public static BehaviorCollection GetBehaviors(DependencyObject obj)
    {
        var behaviors = (BehaviorCollection)obj.GetValue(BehaviorsProperty);
        if (behaviors == null)
        {
            behaviors = new BehaviorCollection(obj);
            obj.SetValue(BehaviorsProperty, behaviors);
        }

        return behaviors;
    }
}

public sealed class BehaviorCollection : FreezableCollection<Behavior>
{
    private readonly DependencyObject owner;

    internal BehaviorCollection(DependencyObject owner)
    {
        this.owner = owner;
        ((INotifyCollectionChanged)this).CollectionChanged += OnCollectionChanged;
    }

    private BehaviorCollection()
    {
    }

    private readonly List<Behavior> attached = new();

    // Compares the items with those attached before, so that a reset (Clear) detaches them too.
    private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        foreach (var behavior in attached.Where(b => !Contains(b)).ToList())
        {
            behavior.Detach();
            attached.Remove(behavior);
        }

        foreach (var behavior in this.Where(b => !attached.Contains(b)).ToList())
        {
            behavior.Attach(owner);
            attached.Add(behavior);
        }
    }

    protected override Freezable CreateInstanceCore() => new BehaviorCollection();
}
