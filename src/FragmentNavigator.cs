/*
 * Keeps a manual back stack of fragments layered over one home fragment inside
 * Resource.Id.container. Initialize must run first to supply the FragmentManager and the home
 * fragment. Each operation then builds one transaction that removes, adds, hides or shows
 * fragments, and updates the list to match. The last list entry is the visible fragment. Commit
 * only schedules the transaction, so the list changes at once while the screen updates later.
 */
using System;
using System.Collections.Generic;
using Android.App;

internal class FragmentNavigator
{
    [Obsolete]
    private static FragmentManager fragmentManager;

    [Obsolete]
    private static Fragment homeFragment;

    [Obsolete]
    private static List<Fragment> stack = new List<Fragment>();

    [Obsolete]
    public static void Initialize(FragmentManager manager, Fragment home)
    {
        fragmentManager = manager;
        homeFragment = home;
        // A new home (after a new login) starts with nothing pushed over it.
        stack.Clear();
    }

    [Obsolete]
    public static void Push(Fragment fragment)
    {
        FragmentTransaction transaction = fragmentManager.BeginTransaction();
        if (stack.Count != 0)
        {
            transaction.Hide(stack[stack.Count - 1]);
        }
        else
        {
            transaction.Hide(homeFragment);
        }

        transaction.Add(Resource.Id.container, fragment);
        transaction.Commit();
        stack.Add(fragment);
    }

    [Obsolete]
    public static void Pop()
    {
        if (stack.Count == 0)
        {
            return;
        }

        FragmentTransaction transaction = fragmentManager.BeginTransaction();
        transaction.Remove(stack[stack.Count - 1]);
        stack.RemoveAt(stack.Count - 1);

        if (stack.Count != 0)
        {
            transaction.Show(stack[stack.Count - 1]);
        }
        else
        {
            transaction.Show(homeFragment);
        }

        transaction.Commit();
    }

    [Obsolete]
    public static void ReplaceTop(Fragment fragment)
    {
        if (stack.Count == 0)
        {
            return;
        }

        FragmentTransaction transaction = fragmentManager.BeginTransaction();
        transaction.Remove(stack[stack.Count - 1]);
        stack.RemoveAt(stack.Count - 1);
        transaction.Add(Resource.Id.container, fragment);
        stack.Add(fragment);
        transaction.Commit();
    }

    [Obsolete]
    public static void ReplaceTopTwo(Fragment fragment)
    {
        if (stack.Count <= 1)
        {
            return;
        }

        FragmentTransaction transaction = fragmentManager.BeginTransaction();
        transaction.Remove(stack[stack.Count - 1]);
        stack.RemoveAt(stack.Count - 1);
        transaction.Remove(stack[stack.Count - 1]);
        stack.RemoveAt(stack.Count - 1);
        transaction.Add(Resource.Id.container, fragment);
        stack.Add(fragment);
        transaction.Commit();
    }

    [Obsolete]
    public static void ReplaceTopThree(Fragment fragment)
    {
        if (stack.Count <= 2)
        {
            return;
        }

        FragmentTransaction transaction = fragmentManager.BeginTransaction();
        transaction.Remove(stack[stack.Count - 1]);
        stack.RemoveAt(stack.Count - 1);
        transaction.Remove(stack[stack.Count - 1]);
        stack.RemoveAt(stack.Count - 1);
        transaction.Remove(stack[stack.Count - 1]);
        stack.RemoveAt(stack.Count - 1);
        transaction.Add(Resource.Id.container, fragment);
        stack.Add(fragment);
        transaction.Commit();
    }

    [Obsolete]
    public static void ClearStack()
    {
        FragmentTransaction transaction = fragmentManager.BeginTransaction();
        while (stack.Count != 0)
        {
            transaction.Remove(stack[stack.Count - 1]);
            stack.RemoveAt(stack.Count - 1);
        }

        transaction.Show(homeFragment);
        transaction.Commit();
    }

    [Obsolete]
    public static void ShowHome()
    {
        fragmentManager.BeginTransaction().Replace(Resource.Id.container, new ActivationFragment()).Commit();
    }
}
