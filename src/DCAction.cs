/*
 * Four structs, for handlers taking zero to three arguments, each wrap one private delegate and
 * offer two ways to subscribe. OnAction adds a handler only when an equal delegate is not already
 * attached. JustAction drops every attached handler and keeps only the new one. doAction calls the
 * attached handlers in the order they were added, and does nothing when none are attached. Each is
 * a struct, so subscribing through a copy, such as one returned by a property, changes only that
 * copy.
 */
using UnityEngine;
using System.Linq;
using System;

public struct DCAction
{
    private event Action onAction;
    public event Action OnAction
    {
        add
        {
            // Delegates compare equal when they share the same target and method, so subscribing
            // the same object's method twice keeps one entry, and it runs once per doAction.
            if (onAction == null)
                onAction += value;
            else if (!onAction.GetInvocationList().Contains(value))
                onAction += value;
        }

        remove
        {
            // Removing a handler that is not attached, or removing from an empty struct, leaves it
            // unchanged.
            if (onAction != null)
            {
                if (onAction.GetInvocationList().Contains(value))
                    onAction -= value;
            }
        }
    }

    public event Action JustAction
    {
        add
        {
            // Clearing first means handlers added earlier through OnAction are dropped too.
            onAction = null;
            onAction += value;
        } 
        remove { onAction -= value; }
    }
    
    /// <summary>
    /// If one handler throws, the handlers after it in the list are not called.
    /// </summary>
    public void doAction()
    {
        if (onAction != null)
            onAction();
    }
}

/// <summary>
/// Same scheme as DCAction, passing one argument to every handler.
/// </summary>
public struct DCAction<T>
{
    private event Action<T> onAction;
    public event Action<T> OnAction
    {
        add
        { 
            if (onAction == null)
                onAction += value;
            else if (!onAction.GetInvocationList().Contains(value))
                onAction += value;
        }

        remove
        {
            if (onAction != null)
            {
                if (onAction.GetInvocationList().Contains(value))
                    onAction -= value;
            }
        }
    }
    public event Action<T> JustAction
    {
        add
        {
            onAction = null;
            onAction += value;
        }
        remove { onAction -= value; }
    }
   
    public void doAction(T arg)
    {
        if (onAction != null)
            onAction(arg);
    }
}

public struct DCAction<T,U>
{
    private event Action<T,U> onAction;
    public event Action<T,U> OnAction
    {
        add
        {
            if (onAction == null)
                onAction += value;
            else if (!onAction.GetInvocationList().Contains(value))
                onAction += value;
        }

        remove
        {
            if (onAction != null)
            {
                if (onAction.GetInvocationList().Contains(value))
                    onAction -= value;
            }
        }
    }

    public event Action<T,U> JustAction
    {
        add
        {
            onAction = null;
            onAction += value;
        }
        remove { onAction -= value; }
    }

    public void doAction(T arg, U arg2)
    {
        if (onAction != null)
            onAction(arg, arg2);
    }
}

public struct DCAction<T, U,V>
{
    private event Action<T, U,V> onAction;
    public event Action<T, U,V> OnAction
    {
        add
        {
            if (onAction == null)
                onAction += value;
            else if (!onAction.GetInvocationList().Contains(value))
                onAction += value;
        }

        remove
        {
            if (onAction != null)
            {
                if (onAction.GetInvocationList().Contains(value))
                    onAction -= value;
            }
        }
    }

    public event Action<T, U,V> JustAction
    {
        add
        {
            onAction = null;
            onAction += value;
        }
        remove { onAction -= value; }
    }

    public void doAction(T arg, U arg2,V arg3)
    {
        if (onAction != null)
            onAction(arg, arg2,arg3);
    }
}
