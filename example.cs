/*
 * Presses u for one frame with simulation on and a FireTag carrying a bomb ten units along the
 * block's default forward axis, prints the beam and target state, then releases u.
 */
#:project src/LaserMod.csproj
// Plays the game: loads the mod, places its block, fires it at a target.
using UnityEngine;

new Laser.BesiegeModLoader().OnLoad();
var block = TheGuysYouDespise.BlockLoader.Place(107);
block.SendMessage("Start");
AddPiece.isSimulating = true;
var fire = new GameObject().AddComponent<FireTag>();
fire.bombCode = new();
fire.transform.position = new Vector3(0, 0, 10);
fire.gameObject.AddComponent<Collider>();

Input.keyDown = "u";
block.SendMessage("Update");
var beam = block.transform.GetComponentInChildren<LineRenderer>();
Console.WriteLine($"Beam from {beam.positions[0]} to {beam.positions[1]}");
Console.WriteLine($"Target burning {fire.burning}, bomb exploded {fire.bombCode.exploded}");
(Input.keyDown, Input.keyUp) = (null, "u");
block.SendMessage("Update");
Console.WriteLine($"Released: {beam.positions.Length} vertices");
