using UnityEngine;

public static class GameObjectExtension
{
    /// <summary>
    /// Gets the component. If the component doesn't exist it creates the component first then returns it.
    /// </summary>
    /// <returns>The or add component.</returns>
    /// <param name="target">Target.</param>
    /// <typeparam name="T">The 1st type parameter.</typeparam>
    public static T GetOrAddComponent<T>(this GameObject target) where T : Component
    {
        T requestedComponent;

        requestedComponent = target.GetComponent<T>();

        // Repeated calls return the existing component instead of adding duplicates.
        if(requestedComponent != null)
        {
            return requestedComponent;
        }
        else
        {
            return target.AddComponent<T>();
        }
    }
}
