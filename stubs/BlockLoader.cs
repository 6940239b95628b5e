// Stand-in for TheGuysYouDespise's block loader; Place is the game placing a block.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace TheGuysYouDespise;

public record VisualOffset(Vector3 scale, Vector3 position, Vector3 rotation);
public record Icon(float scale, Vector3 position, Vector3 rotation);
public record ColliderComposite(Vector3 scale, Vector3 position, Vector3 rotation);
public class NeededResource { }

public class BlockProperties
{
    public string key;
    public bool toggleMode;
    public BlockProperties KeyBinding(string name, string key) { this.key = key; return this; }
    public BlockProperties ToggleModeEnabled(string name, bool on) { toggleMode = on; return this; }
}

public class MyBlockInfo : MonoBehaviour
{
    public string key1;
    public bool toggleModeEnabled;
}

public static class BlockLoader
{
    static readonly Dictionary<int, Func<GameObject>> blocks = new();

    /// <summary>
    /// Only the name, key, toggle mode and behaviours reach the block; the real loader also uses
    /// the mesh, texture, colliders and mass.
    /// </summary>
    public static void AddModBlock(int id, string obj, string texture, string name, Icon icon, BlockProperties properties,
        List<ColliderComposite> colliders, List<NeededResource> resources, float mass, VisualOffset offset, Type[] behaviours)
    {
        blocks[id] = () =>
        {
            var block = new GameObject { name = name };
            var info = block.AddComponent<MyBlockInfo>();
            (info.key1, info.toggleModeEnabled) = (properties.key, properties.toggleMode);
            foreach (var behaviour in behaviours)
                block.AddComponent(behaviour);
            return block;
        };
    }

    public static GameObject Place(int id) => blocks[id]();
}
