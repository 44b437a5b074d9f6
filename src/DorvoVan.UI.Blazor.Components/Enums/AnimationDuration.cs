/*
 * Four durations with values 50, 150, 300 and 500. Every other member is an alias holding the same
 * value as one of them, so Fast equals Short.
 */
namespace DorvoVan.UI.Blazor.Components.Enums;

public enum AnimationDuration
{
    ExtraShort = 50,
    Short = 150,
    Medium = 300,
    Long = 500,
    // Other names callers use for the durations above.
    _150 = Short, Millisecond150 = Short, Fast = Short, Quick = Short, Small = Short,
    _300 = Medium, Ms300 = Medium, M300 = Medium, Duration300 = Medium, ThreeHundred = Medium, Normal_300 = Medium,
    Animation3 = Medium, Normal = Medium, Regular = Medium, Default = Medium, Medium2 = Medium,
    _500 = Long, Duration500 = Long, Slow = Long    
}
