// Stand-in for the Unity engine: camera, renderers, mesh and audio. Nothing is drawn, and there is
// no sound device: playing a clip prints its name.
using System;

namespace UnityEngine
{
    public class Camera : Component
    {
        /// <summary>
        /// The active camera tagged MainCamera.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (Component component in Engine.Live())
                {
                    if (component is Camera camera && camera.tag == "MainCamera")
                    {
                        return camera;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// A plain orthographic mapping: screen pixel (0, 0) is the camera's position, 100 pixels a
        /// unit, and z is the depth in front of the camera.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.position + new Vector3(position.x / 100f, position.y / 100f, position.z);
        }
    }

    public class LineRenderer : Component
    {
        private Vector3[] positions = new Vector3[0];
        public int sortingLayerID;

        /// <summary>
        /// Resizing keeps the positions already set.
        /// </summary>
        public int positionCount
        {
            get { return positions.Length; }
            set { Array.Resize(ref positions, value); }
        }

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }

        public Vector3 GetPosition(int index)
        {
            return positions[index];
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
    }

    public class MeshFilter : Component
    {
        public Mesh mesh = new Mesh();
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        public void Play()
        {
            Console.WriteLine("Playing " + clip.name);
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            Console.WriteLine("Playing " + clip.name + " at " + position);
        }
    }
}
