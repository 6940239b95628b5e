// Stand-in for Besiege's classes the mod uses, which record what was done to them.
using UnityEngine;

public static class AddPiece { public static bool isSimulating; }

public class FireTag : MonoBehaviour
{
    public bool burning;
    public BombCode bombCode;
    public GrenadeCode grenadeCode;
    public GlowCode glowCode;
    public void Ignite() { burning = true; }
}

public class BombCode { public bool exploded; public void Explodey() { exploded = true; } }
public class GrenadeCode { public bool exploded; public void Explode() { exploded = true; } }
public class GlowCode { public bool glowing; public void Glow() { glowing = true; } }

public class Breakable : MonoBehaviour
{
    public bool broken;
    public void BreakExplosion(float power, Vector3 point, float radius, float lift) { broken = true; }
}

public class BreakOnForceNoSpawn : Breakable { }
public class CastleWallBreak : Breakable { }
