/*
 * Declares shared types for a cutscene timeline: event delegates for cutscenes and shots, and
 * enums for item and track kinds, playback and revert modes, start methods and property value
 * types. Small interfaces expose the actor transform or transforms a track is bound to. Internal
 * interfaces mark items that can be optimized, baked or reverted.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CinemaDirector
{
    public delegate void CutsceneHandler(object sender, CutsceneEventArgs e);

    public delegate void ShotBeginsEventHandler(object sender, ShotEventArgs e);

    public delegate void ShotEndsEventHandler(object sender, ShotEventArgs e);

    public enum CutsceneItemGenre
    {
        ActorItem = 0,
        AudioClipItem = 1,
        CameraShot = 2,
        CurveClipItem = 3,
        GlobalItem = 4,
        MecanimItem = 5,
        MultiActorCurveClipItem = 6,
        TransformItem = 7,
        ComponentItem = 8,
    }

    public interface IActorTrack
    {
        Transform Actor { get; }
    }

    public interface IMultiActorTrack
    {
        List<Transform> Actors { get; }
    }

    internal interface IOptimizable
    {
        /// <summary>
        /// CanOptimize has a setter as well as a getter, so code other than the implementer can
        /// change it.
        /// </summary>
        bool CanOptimize { get; set; }
        void Optimize();
    }

    public enum PlaybackMode
    {
        Disabled = 0,
        Runtime = 1,
        EditMode = 2,
        /// <summary>
        /// RuntimeAndEdit is 3, which equals Runtime | EditMode (1 | 2) as numbers, but the enum
        /// has no Flags attribute.
        /// </summary>
        RuntimeAndEdit = 3,
    }

    public enum PropertyTypeInfo
    {
        Color = 0,
        Double = 1,
        Float = 2,
        Int = 3,
        Long = 4,
        /// <summary>
        /// None is 5, in the middle of the list, so the default value 0 is Color, not None.
        /// </summary>
        None = 5,
        Quaternion = 6,
        Vector2 = 7,
        Vector3 = 8,
        Vector4 = 9,
    }

    public enum RevertMode
    {
        Revert = 0,
        Finalize = 1,
    }

    public enum StartMethod
    {
        OnStart = 0,
        OnTrigger = 1,
        OnTriggerStayAndButtonDown = 2,
        OnTriggerCustomDesign = 3,
        /// <summary>
        /// None is the last member at 4, so an unassigned StartMethod reads as OnStart.
        /// </summary>
        None = 4,
    }

    public enum TimelineTrackGenre
    {
        GlobalTrack = 0,
        ActorTrack = 1,
        MultiActorTrack = 2,
        CharacterTrack = 3,
        ShotTrack = 4,
    }
}

namespace CinemaDirector.Helpers
{
    internal interface IBakeable
    {
        void Bake();
    }

    internal interface IRevertable
    {
        RevertMode EditorRevertMode { get; set; }
        RevertMode RuntimeRevertMode { get; set; }
        RevertInfo[] CacheState();
    }
}
