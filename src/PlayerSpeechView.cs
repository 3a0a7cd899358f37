/*
 * Adds no members to SpeechView and keeps all of its typing behavior.
 */
using UnityEngine;

public class PlayerSpeechView : SpeechView
{
}
