/*
 * Serializable sound categories: none, music, effects and voice.
 */
using System;

[Serializable]
public enum enumSoundType
{
    NoType,
    BGM,
    SE,
    VOICE
}
