// Stand-in for Unity's built-in components the scripts use: Camera, Canvas, Renderer/SpriteRenderer,
// ParticleSystem, AudioSource (plays as time passes, so a run can read what plays), Animator (a played state's
// normalizedTime reaches 1 as frames pass; animation events are not raised).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        static Camera _main;
        [SerializeField] Rect m_Rect = new Rect(0, 0, 1, 1);
        public Rect rect { get => m_Rect; set => m_Rect = value; }
        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                if (_main != null && _main.isActiveAndEnabled && _main.CompareTag("MainCamera")) return _main;
                foreach (var c in FindObjectsOfType<Camera>()) if (c.isActiveAndEnabled && c.CompareTag("MainCamera")) return _main = c;
                return null;
            }
        }
        internal static void ResetMain() => _main = null;
        /// <summary>
        /// Returns the point unchanged, whereas Unity's camera projects it to screen pixels.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 p) => p;
    }

    public sealed class Canvas : Behaviour
    {
        [SerializeField] Camera m_WorldCamera;
        public Camera worldCamera { get => m_WorldCamera; set => m_WorldCamera = value; }
    }

    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
    }

    public sealed class SpriteRenderer : Renderer
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] Color m_Color = Color.white;
        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public Color color { get => m_Color; set => m_Color = value; }
    }

    public sealed class ParticleSystem : Component
    {
        [SerializeField] float m_Duration = 1f;
        float _startedAt = float.NegativeInfinity;
        bool _playing;
        public void Play() { _playing = true; _startedAt = Time.time; }
        public void Stop() => _playing = false;
        public bool isPlaying => _playing && Time.time - _startedAt < m_Duration;
        public bool IsAlive() => IsAlive(true);
        /// <summary>
        /// Ignores withChildren and stays true only for m_Duration after Play. In Unity, a stopped
        /// system stays alive while its particles live.
        /// </summary>
        public bool IsAlive(bool withChildren) => isPlaying;
    }

    public sealed class AudioSource : Behaviour
    {
        [SerializeField] AudioClip m_Clip;
        [SerializeField] float m_Volume = 1f;
        [SerializeField] bool m_Loop;
        [SerializeField] bool m_PlayOnAwake = true;
        float _startedAt;
        bool _playing, _paused;
        float _pausedAt;
        /// <summary>Every clip this source has played, PlayOneShot included, in order.</summary>
        public readonly List<AudioClip> Played = new List<AudioClip>();

        public AudioClip clip { get => m_Clip; set => m_Clip = value; }
        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
        public bool loop { get => m_Loop; set => m_Loop = value; }
        public float time
        {
            get { if (!_playing) return 0; var t = (_paused ? _pausedAt : Time.time) - _startedAt; return m_Clip == null ? 0 : (m_Loop ? t % m_Clip.length : Math.Min(t, m_Clip.length)); }
            set => _startedAt = Time.time - value;
        }
        public bool isPlaying => _playing && !_paused && m_Clip != null && (m_Loop || Time.time - _startedAt < m_Clip.length);

        void Awake() { if (m_PlayOnAwake && m_Clip != null) Play(); }
        public void Play() { _playing = true; _paused = false; _startedAt = Time.time; if (m_Clip != null) Played.Add(m_Clip); }
        public void Stop() { _playing = false; _paused = false; }
        public void Pause() { if (_playing && !_paused) { _paused = true; _pausedAt = Time.time; } }
        public void UnPause() { if (_paused) { _paused = false; _startedAt += Time.time - _pausedAt; } }
        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);
        /// <summary>
        /// Only records the clip: volumeScale is ignored and clip, time and isPlaying are
        /// untouched, whereas Unity plays the clip over the current sound.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) { if (clip != null) Played.Add(clip); }
    }

    public struct AnimatorStateInfo
    {
        internal int _hash;
        internal float _normalizedTime;
        internal float _length;
        public int fullPathHash => _hash;
        public float normalizedTime => _normalizedTime;
        public float length => _length;
    }

    public sealed class Animator : Behaviour
    {
        [SerializeField] float m_StateLength = 1f;
        [SerializeField] float m_Speed = 1f;
        [SerializeField] bool m_ApplyRootMotion;
        string _state;
        float _startedAt;
        /// <summary>Every state played, in order.</summary>
        public readonly List<string> PlayedStates = new List<string>();

        public float speed { get => m_Speed; set => m_Speed = value; }
        public bool applyRootMotion { get => m_ApplyRootMotion; set => m_ApplyRootMotion = value; }
        public string currentState => _state;

        /// <summary>Enabling the animator starts its default state, as the controller's entry does.</summary>
        void OnEnable() { _state = "Default"; _startedAt = Time.time; }

        /// <summary>
        /// Built on string.GetHashCode, so the values need not equal Unity's hashes; only compare
        /// values made in the same run.
        /// </summary>
        public static int StringToHash(string name) => name == null ? 0 : name.GetHashCode() & 0x7fffffff;
        public void Play(string stateName) => Play(stateName, -1, float.NegativeInfinity);
        public void Play(string stateName, int layer) => Play(stateName, layer, float.NegativeInfinity);
        /// <summary>
        /// The layer argument is ignored, so every state shares one timeline.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime)
        {
            _state = stateName;
            PlayedStates.Add(stateName);
            _startedAt = Time.time - (float.IsNegativeInfinity(normalizedTime) ? 0 : normalizedTime * m_StateLength);
        }
        /// <summary>
        /// layerIndex is ignored, and fullPathHash is the hash of the bare state name, whereas in
        /// Unity it hashes the layer-qualified path.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo
        {
            _hash = StringToHash(_state),
            _length = m_StateLength,
            _normalizedTime = _state == null ? 0 : (Time.time - _startedAt) * m_Speed / Math.Max(m_StateLength, 1e-4f),
        };
    }
}

namespace UnityEngine
{
    /// <summary>The listener's master volume: 0 silences every source.</summary>
    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }
}
