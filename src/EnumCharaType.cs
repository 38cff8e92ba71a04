/*
 * Serializable character type choices, with numbered variants, a title-scene entry and RANDOM.
 */
using System;

[Serializable]
public enum EnumCharaType
{
    Type_A,
    Type_B,
    Type_C,
    Type_D,
    Type_E,
    Type_F,
    TopScene,
    Nolmal_1,
    Nolmal_2,
    Nolmal_3,
    Nolmal_4,
    Nolmal_5,
    Nolmal_6,
    RANDOM
}
