/*
 * Registers a custom block with the mod loader and gives it a behaviour that, while the simulation
 * runs, draws a beam along the block's forward axis and acts on whatever a ray along that axis
 * hits first. OnLoad builds the block's icon, collider, key binding and toggle option and hands
 * them, with the LaserMod type, to BlockLoader.AddModBlock. Each frame LaserMod reads the key and
 * toggle mode from the block's MyBlockInfo to set LaserIt. It clears LaserIt when the simulation
 * stops, and while LaserIt is set it redraws the line and casts the ray.
 */
using UnityEngine;
using TheGuysYouDespise;
using spaar.ModLoader;
using System;
using System.Collections.Generic;

namespace Laser
{
    public class BesiegeModLoader : Mod
    {
        public override string Name { get { return "LaserMod"; } }
        public override string DisplayName { get { return "Laser Mod"; } }
        public override string BesiegeVersion { get { return "v0.11"; } }
        public override string Author { get { return "SolmeTo"; } }
        public override Version Version { get { return new Version("100.100"); } }
        public override bool CanBeUnloaded { get { return true; } }

        public GameObject temp;

        public override void OnLoad()
        {
            {
                //Block stuffs

                VisualOffset visoffset = new VisualOffset(Vector3.zero, Vector3.zero, Vector3.zero);

                Icon icon = new Icon(1f, new Vector3(-0.1f, -0.1f, 0f), Vector3.zero);

                List<ColliderComposite> CCList = new List<ColliderComposite>()
                {
                    new ColliderComposite(new Vector3(0.5f, 0.5f, 1.5f), new Vector3(0f, 0f, 0.7f), Vector3.zero)
                };

                // The key and the toggle option declared here are read back in LaserMod.Update
                // through MyBlockInfo.key1 and toggleModeEnabled.
                BlockProperties BP = new BlockProperties()
                    .KeyBinding("Laser", "u")
                    .ToggleModeEnabled("TOGGLE", false);

                List<NeededResource> NRs = new List<NeededResource>();

                // LaserMod is expected on the same object as MyBlockInfo, because Update fetches
                // that component from itself every frame.
                Type[] Behaviours = new[] { typeof(LaserMod) };

                //Add Block
                BlockLoader.AddModBlock(
                                        107,
                                        "LaserBlock.obj",
                                        "LaserBlock.png",

                                        "Laser Emitter",

                                        icon,

                                        BP,

                                        CCList,

                                        NRs,

                                        0.5f,

                                        visoffset,

                                        Behaviours);
            }
        }

        public override void OnUnload()
        {

        }


    }

    public class LaserMod : MonoBehaviour
    {
        public GameObject Line;

        /// <summary>
        /// This flag is the only state that decides, each frame, whether the line is drawn and the
        /// ray cast.
        /// </summary>
        public bool LaserIt = false;

        void Start()
        {
            // The beam lives on a child object, so it moves with the block without any position
            // code beyond the per-frame SetPosition calls.
            Line = new GameObject();
            Line.transform.parent = transform;
            Line.name = "Laser";

            Line.AddComponent<LineRenderer>();
            Line.renderer.material = new Material(Shader.Find("Particles/Additive"));

            Line.GetComponent<LineRenderer>().SetWidth(0.1f, 0.1f);
            // Lerping red halfway to black gives (0.5, 0, 0, 1), a dark red used at both ends of
            // the line.
            Line.GetComponent<LineRenderer>().SetColors(Color.Lerp(Color.red, Color.black, 0.5f), Color.Lerp(Color.red, Color.black, 0.5f));
        }

        void Update()
        {
            if (AddPiece.isSimulating)
            {
                //logic for the laser
                if (!GetComponent<MyBlockInfo>().toggleModeEnabled)
                {
                    // In hold mode the beam is on from the frame the key goes down until the frame
                    // it comes up.
                    if (Input.GetKeyDown(GetComponent<MyBlockInfo>().key1))
                    { 
                        Line.GetComponent<LineRenderer>().SetVertexCount(2);
                        LaserIt = true;
                    }
                    if (Input.GetKeyUp(GetComponent<MyBlockInfo>().key1))
                    { 
                        Line.GetComponent<LineRenderer>().SetVertexCount(0);
                        LaserIt = false;
                    }
                }
                else
                {
                    // In toggle mode each press flips LaserIt. The else-if runs only when the
                    // first test failed, so a single press cannot switch the beam on and off in
                    // the same frame.
                    if (Input.GetKeyDown(GetComponent<MyBlockInfo>().key1) && !LaserIt)
                    { 
                        Line.GetComponent<LineRenderer>().SetVertexCount(2);
                        LaserIt = true;
                    }
                    else if (Input.GetKeyDown(GetComponent<MyBlockInfo>().key1) && LaserIt)
                    { 
                        Line.GetComponent<LineRenderer>().SetVertexCount(2);
                        LaserIt = false;
                    }
                }
            }

            // Outside simulation the beam is hidden and LaserIt is reset, so a beam left on does
            // not carry into the next run.
            if (!AddPiece.isSimulating)
            {
                Line.GetComponent<LineRenderer>().SetVertexCount(0);
                LaserIt = false;
            }
                
            if (LaserIt)
            {

                // The drawn line spans 2 to 500 units ahead of the block. The ray starts at the
                // block itself and has no length limit, so hits past 500 units are still acted on.
                Line.GetComponent<LineRenderer>().SetPosition(0, transform.position + transform.forward * 2);
                Line.GetComponent<LineRenderer>().SetPosition(1, transform.position + transform.forward * 500);

                //linear raycast
                var ray = new Ray(transform.position, transform.forward);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, Mathf.Infinity))
                {
                    // These effects fire on every frame the beam stays on the target, not once per
                    // hit.
                    if (hit.transform.GetComponent<FireTag>())
                    {
                        hit.transform.GetComponent<FireTag>().Ignite();
                        hit.transform.GetComponent<FireTag>().bombCode?.Explodey();
                        hit.transform.GetComponent<FireTag>().grenadeCode?.Explode();
                        hit.transform.GetComponent<FireTag>().glowCode?.Glow();
                    }

                    if (hit.transform.GetComponent<BreakOnForceNoSpawn>())
                    {
                        hit.transform.GetComponent<BreakOnForceNoSpawn>().BreakExplosion(400f, hit.point, 10f, 0f);
                    }

                    if (hit.transform.GetComponent<CastleWallBreak>())
                    {
                        hit.transform.GetComponent<CastleWallBreak>().BreakExplosion(400f, hit.point, 10f, 0f);
                    }

                    // This checks the hit object's children as well, so parts with a FireTag below
                    // the hit collider's transform are also triggered.
                    if (hit.transform.GetComponentInChildren<FireTag>())
                    {
                        hit.transform.GetComponentInChildren<FireTag>().Ignite();
                        hit.transform.GetComponentInChildren<FireTag>().bombCode?.Explodey();
                        hit.transform.GetComponentInChildren<FireTag>().grenadeCode?.Explode();
                        hit.transform.GetComponentInChildren<FireTag>().glowCode?.Glow();
                    }
                }
            }
            else
            {
                // Setting zero vertices here hides the line whenever LaserIt is false, including
                // after a toggle-off press that left two vertices set.
                Line.GetComponent<LineRenderer>().SetVertexCount(0);
            }
        }
    }
}
