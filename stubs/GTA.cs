// Plain stand-in for the game and its script hook, which can't be had here: a small world in
// memory, and the host that creates every Script in a dll and reads commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace GTA
{
    public enum PedType { CivMale, CivFemale, Cop, Medic, Fireman }
    public enum Relationship { Respect }
    public class RelationshipGroup { }

    public struct Vector3
    {
        public float X, Y, Z;
        public Vector3(float x, float y, float z) { X = x; Y = y; Z = z; }
        public float DistanceTo(Vector3 v)
        {
            return (float)Math.Sqrt((X - v.X) * (X - v.X) + (Y - v.Y) * (Y - v.Y) + (Z - v.Z) * (Z - v.Z));
        }
    }

    public class AnimationSet
    {
        public string Name;
        public AnimationSet(string name) { Name = name; }
    }

    public class Animation
    {
        public string Playing;
        public void Play(AnimationSet set, string name, float speed)
        {
            Playing = set.Name + "/" + name;
            Console.WriteLine("plays " + Playing);
        }
        public bool isPlaying(AnimationSet set, string name) { return Playing == set.Name + "/" + name; }
    }

    public class Ped
    {
        public PedType PedType;
        public Vector3 Position;
        public int Money;
        public bool InVehicle;
        public Animation Animation = new Animation();
        public RelationshipGroup RelationshipGroup;
        public Relationship? Relationship;
        public bool isInVehicle() { return InVehicle; }
        /// <summary>
        /// Returns the same flag as isInVehicle in this stub, while the game tells a ped sitting in
        /// a car from one still getting in.
        /// </summary>
        public bool isSittingInVehicle() { return InVehicle; }
        /// <summary>
        /// The group argument is ignored and a single level is stored on the ped, whereas the game
        /// keeps a relationship per group.
        /// </summary>
        public void ChangeRelationship(RelationshipGroup group, Relationship level) { Relationship = level; }
    }

    public class Player
    {
        public Ped Character = new Ped(), Target;
        public int Money, WantedLevel;
        public Ped GetTargetedPed() { return Target; }
    }

    public static class World
    {
        public static List<Ped> Peds = new List<Ped>();
        public static Player Player = new Player();
        public static Ped[] GetPeds(Vector3 position, float radius)
        {
            return Peds.Where(ped => ped.Position.DistanceTo(position) < radius).ToArray();
        }
    }

    public static class Game
    {
        public static void WaitInCurrentScript(int milliseconds) { Thread.Sleep(milliseconds); }
    }

    public class Script
    {
        public static List<Tuple<Keys, Action>> Bindings = new List<Tuple<Keys, Action>>();
        public Player Player { get { return World.Player; } }
        public void BindKey(Keys key, Action handler) { Bindings.Add(Tuple.Create(key, handler)); }
    }

    public static class Host
    {
        public static void Main(string[] args)
        {
            foreach (Type type in Assembly.LoadFrom(args[0]).GetTypes().Where(t => t.IsSubclassOf(typeof(Script))))
            {
                Activator.CreateInstance(type);
            }
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                Run(line);
            }
        }

        public static void Run(string line)
        {
            string[] words = line.Split(' ');
            if (words[0] == "ped")
            {
                World.Peds.Add(new Ped { PedType = (PedType)Enum.Parse(typeof(PedType), words[1]), Position = Place(words[2]), Money = int.Parse(words[3]), InVehicle = words.Length > 4 && words[4] == "car" });
            }
            else if (words[0] == "aim")
            {
                World.Player.Target = World.Peds[int.Parse(words[1])];
            }
            else if (words[0] == "goto")
            {
                World.Player.Character.Position = Place(words[1]);
            }
            else
            {
                Keys key = (Keys)Enum.Parse(typeof(Keys), words[0], true);
                foreach (Tuple<Keys, Action> binding in Script.Bindings.Where(b => b.Item1 == key))
                {
                    binding.Item2();
                }
            }
            Console.WriteLine("money " + World.Player.Money + ", wanted level " + World.Player.WantedLevel);
        }

        static Vector3 Place(string x) { return new Vector3(float.Parse(x, CultureInfo.InvariantCulture), 0, 0); }
    }
}

namespace GTA.Native
{
    public static class Function
    {
        /// <summary>
        /// Only the print native does anything here, writing its second argument to the console;
        /// every other name is silently ignored, whereas the game's hook runs whichever native
        /// function is named.
        /// </summary>
        public static void Call(string name, params object[] args)
        {
            if (name == "PRINT_STRING_WITH_LITERAL_STRING_NOW")
            {
                Console.WriteLine(args[1]);
            }
        }
    }
}
