using System;
using GTA;
using GTA.Native;
using System.Windows.Forms;

namespace RobMoney
{
    public class Rob : Script
    {
        public Rob()
        {
            // Each press of M runs one robbery attempt on whichever ped the player is aiming at.
            this.BindKey(Keys.M, RobM);
        }
        /// <summary>
        /// Only civilian males and females, medics and firemen can be robbed; cops and every other
        /// ped type return false.
        /// </summary>
        private bool IsPedRobable(Ped ped)
        {
            PedType pedType = ped.PedType;
            if (pedType == PedType.CivMale || pedType == PedType.CivFemale || pedType == PedType.Medic || pedType == PedType.Fireman)
            {
                return true;
            }
            return false;
        }
        private void RobM()
        {
            if (Player.GetTargetedPed() != null)
            {
                Ped targetedPed = Player.GetTargetedPed();
                Vector3 pedPosition = targetedPed.Position;
                // Within 6 units the ped reacts, but the money is only taken once the player is
                // closer than 2 units.
                if (pedPosition.DistanceTo(Player.Character.Position) < 6.0f && IsPedRobable(targetedPed))
                {
                    // The reaction is skipped while either one is already playing, so repeated
                    // presses don't restart it.
                    if (!targetedPed.Animation.isPlaying(new AnimationSet("veh@std"), "shock_front") && !targetedPed.Animation.isPlaying(new AnimationSet("ped"), "handsup"))
                    {
                        if (targetedPed.isSittingInVehicle() && targetedPed.isInVehicle())
                        {
                            targetedPed.Animation.Play(new AnimationSet("veh@std"), "shock_front", 8f);
                        }
                        else
                        {
                            targetedPed.Animation.Play(new AnimationSet("ped"), "handsup", 8f);
                        }
                    }
                    // This check comes after the reaction, so a ped with no money still reacts
                    // before the message shows for 2000 ms.
                    if (targetedPed.Money == 0)
                    {
                        Function.Call("PRINT_STRING_WITH_LITERAL_STRING_NOW", "STRING", "This person doesn't have money", 2000, 1);
                    }
                    else if (targetedPed.Animation.isPlaying(new AnimationSet("ped"), "handsup") && pedPosition.DistanceTo(Player.Character.Position) < 2.0f)
                    {
                        // The money is moved to the player and the ped's total is zeroed, so
                        // robbing the same ped again reports no money.
                        targetedPed.Animation.Play(new AnimationSet("amb@cartcommon"), "give_obj", 8f);
                        int money = Player.GetTargetedPed().Money;
                        targetedPed.ChangeRelationship(targetedPed.RelationshipGroup, Relationship.Respect);
                        Player.Money += money;
                        Player.GetTargetedPed().Money = 0;
                        Random random = new Random();
                        // Three rounds about a second apart: in each round, the first cop found
                        // within 30 units adds a 700 ms pause and sets wanted level 1. The script
                        // is blocked for 3 to 5.1 seconds.
                        for (int i = 0; i < 3; i++)
                        {
                            Ped[] pedsNearby = World.GetPeds(Player.Character.Position, 30f);
                            for (int j = 0; j < pedsNearby.Length; j++)
                            {
                                if (pedsNearby[j].PedType == PedType.Cop)
                                {
                                    Game.WaitInCurrentScript(700);
                                    Player.WantedLevel = 1;
                                    break;
                                }
                            }
                            Game.WaitInCurrentScript(1000);
                        }
                        // Next(0, 3) yields 0, 1 or 2, so there is a one-in-three chance of a
                        // delayed wanted level when no cop was seen.
                        if (random.Next(0, 3) == 1 && Player.WantedLevel == 0)
                        {
                            Game.WaitInCurrentScript(3000);
                            Player.WantedLevel = 1;
                        }
                    }
                }
            }
        }
    }
}
