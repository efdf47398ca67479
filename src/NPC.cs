/*
 * Character subtype carrying one value of a fixed type enumeration, set through a hidden
 * serialized field.
 */
using System;
using UnityEngine;

public class NPC : Character
{
    public enum NPCTypes { Baboon, Bulldog, Corgi, Duck, GeckoFemale, GeckoMale, Goat, Llama, Moose, PigFemale, Platypus, Puffin, Squirrel, Weasel }

    [TooltipAttribute("Type of the NPC")]
    [HideInInspector, SerializeField]
    private NPCTypes npcType;
}
