using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace QuareTix.MeteoSynModul {
    /// <summary>
    /// Handlers come from two sources: components resolved from the container and callbacks added
    /// with Register.
    /// </summary>
    public static class DomainEvents {
        // A List containing all the actions that we are able to performe.
        static List<Delegate> actions;

        // A public property.
        public static IContainer Container { get; set; }

        // Adds an action to the static List.
        public static void Register<T>(Action<T> callback) where T : IDomainEvent {
            // The list is created lazily and is not locked, so registering from several threads at
            // once is not guarded.
            if (actions == null)
                actions = new List<Delegate>();     // Created on the first registration.
            actions.Add(callback);  // The Register adds a callback to the list of actions.
        }

        // Sets our list of callbacks to a null/empty list.
        public static void ClearCallbacks() {
            // Drops all callbacks registered with Register; container-resolved handlers keep
            // running.
            actions = null;
        }

        // Handle and respond to the deleget.
        public static void Raise<T>(T args) where T : IDomainEvent {

            // Container handlers always run before the registered callbacks.
            var handlers = MeteoIoC.ResolveAll<Handles<T>>();
            // Pull out all the components of type handles that T name.

            // And actually handle a single domain event.
            foreach (var handler in handlers)
                handler.Handle(args);

            // For all the actions registered with this domain event.
            if (actions != null)
                foreach (var action in actions)
                    if (action as Action<T> != null)
                        ((Action<T>) action)(args); //If the action is an instance of Action<T>,
                                                    //invoke that action.
        }
    }
}
