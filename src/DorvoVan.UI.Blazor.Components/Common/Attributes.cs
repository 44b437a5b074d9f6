/*
 * Holds fixed lookup tables that turn a numeric stacking level or an AnimationDuration value into
 * a CSS class name, so components can pick a class from a setting instead of building the string.
 * Each table is filled once, when the class is first used, and converted to an immutable
 * dictionary, so no caller can add or change entries afterwards. A lookup through the indexer
 * throws KeyNotFoundException for a key that is not in the table. That matters here because
 * several animation tables cover only some durations.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using DorvoVan.UI.Blazor.Components.Enums;

namespace DorvoVan.UI.Blazor.Components.Common;

public static class Attributes
{
  #region Index Classes

  /// <summary>
  /// Keys are multiples of ten from 0 to 160. A level in between, such as 15, or anything above 160
  /// has no entry, so callers must pass an exact key or use TryGetValue.
  /// </summary>
  public static readonly IImmutableDictionary<int, string> ZIndex = new Dictionary<int, string>()
  {
    { 0, "z-0" },
    { 10, "z-10" },
    { 20, "z-20" },
    { 30, "z-30" },
    { 40, "z-40" },
    { 50, "z-50" },
    { 60, "z-60" },
    { 70, "z-70" },
    { 80, "z-80" },
    { 90, "z-90" },
    { 100, "z-100" },
    { 110, "z-110" },
    { 120, "z-120" },
    { 130, "z-130" },
    { 140, "z-140" },
    { 150, "z-150" },
    { 160, "z-160" }
  }.ToImmutableDictionary();

  #endregion

  #region Animation Classes

  /// <summary>
  /// The four fade and scale tables each cover all four durations from ExtraShort to Long, so any
  /// of those values is a valid key.
  /// </summary>
  public static readonly IImmutableDictionary<AnimationDuration, string> FadeInAnimation = new Dictionary<AnimationDuration, string>()
  {
    { AnimationDuration.ExtraShort, "animate-fade-in-50" },
    { AnimationDuration.Short, "animate-fade-in-150" },
    { AnimationDuration.Medium, "animate-fade-in-300" },
    { AnimationDuration.Long, "animate-fade-in-500" }
  }.ToImmutableDictionary();

  public static readonly IImmutableDictionary<AnimationDuration, string> FadeOutAnimation = new Dictionary<AnimationDuration, string>()
  {
    { AnimationDuration.ExtraShort, "animate-fade-out-50" },
    { AnimationDuration.Short, "animate-fade-out-150" },
    { AnimationDuration.Medium, "animate-fade-out-300" },
    { AnimationDuration.Long, "animate-fade-out-500" }
  }.ToImmutableDictionary();

  public static readonly IImmutableDictionary<AnimationDuration, string> ScaleInAnimation = new Dictionary<AnimationDuration, string>()
  {
    { AnimationDuration.ExtraShort, "animate-scale-in-50" },
    { AnimationDuration.Short, "animate-scale-in-150" },
    { AnimationDuration.Medium, "animate-scale-in-300" },
    { AnimationDuration.Long, "animate-scale-in-500" }
  }.ToImmutableDictionary();

  public static readonly IImmutableDictionary<AnimationDuration, string> ScaleOutAnimation = new Dictionary<AnimationDuration, string>()
  {
    { AnimationDuration.ExtraShort, "animate-scale-out-50" },
    { AnimationDuration.Short, "animate-scale-out-150" },
    { AnimationDuration.Medium, "animate-scale-out-300" },
    { AnimationDuration.Long, "animate-scale-out-500" }
  }.ToImmutableDictionary();
  
  /// <summary>
  /// The expand, collapse and slide tables cover only Medium and Long, so asking them for
  /// ExtraShort or Short finds no entry.
  /// </summary>
  public static readonly IImmutableDictionary<AnimationDuration, string> ExpandAnimation = new Dictionary<AnimationDuration, string>()
  {
    { AnimationDuration.Medium, "animate-expand-300" },
    { AnimationDuration.Long, "animate-expand-500" }
  }.ToImmutableDictionary();
  
  public static readonly IImmutableDictionary<AnimationDuration, string> CollapseAnimation = new Dictionary<AnimationDuration, string>()
  {
    { AnimationDuration.Medium, "animate-collapse-300" },
    { AnimationDuration.Long, "animate-collapse-500" }
  }.ToImmutableDictionary();

  public static readonly IImmutableDictionary<AnimationDuration, string> SlideRightInAnimation = new Dictionary<AnimationDuration, string>()
  {
    { AnimationDuration.Medium, "animate-slide-right-in-300" },
    { AnimationDuration.Long, "animate-slide-right-in-500" }
  }.ToImmutableDictionary();

  public static readonly IImmutableDictionary<AnimationDuration, string> SlideRightOutAnimation = new Dictionary<AnimationDuration, string>()
  {
    { AnimationDuration.Medium, "animate-slide-right-out-300" },
    { AnimationDuration.Long, "animate-slide-right-out-500" }
  }.ToImmutableDictionary();
  
  public static readonly IImmutableDictionary<AnimationDuration, string> SlideLeftInAnimation = new Dictionary<AnimationDuration, string>()
  {
    { AnimationDuration.Medium, "animate-slide-left-in-300" },
    { AnimationDuration.Long, "animate-slide-left-in-500" }
  }.ToImmutableDictionary();

  public static readonly IImmutableDictionary<AnimationDuration, string> SlideLeftOutAnimation = new Dictionary<AnimationDuration, string>()
  {
    { AnimationDuration.Medium, "animate-slide-left-out-300" },
    { AnimationDuration.Long, "animate-slide-left-out-500" }
  }.ToImmutableDictionary();
  
  /// <summary>
  /// This table is keyed by int rather than by a duration and holds only the key 1, so it is a
  /// one-entry lookup for the single pulse-border class.
  /// </summary>
  public static readonly IImmutableDictionary<int, string> PulseBorderAnimation = new Dictionary<int, string>()
  {
    { 1, "animate-pulse-border" }
  }.ToImmutableDictionary();

  #endregion
}
