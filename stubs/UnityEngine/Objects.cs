// A stand-in for the Unity engine: game objects, their components and transforms, with no parents,
// physics or rendering. The host creates objects, adds components and sends messages to them.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum Space
    {
        World
    }

    public class GameObject
    {
        readonly List<Component> components = new List<Component>();
        public string name;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; }
        public bool active { get; private set; } = true;

        public void SetActive(bool value) => active = value;
        public bool CompareTag(string tag) => this.tag == tag;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // Calls methodName, public or not, on each component that has it; this is how the engine runs
        // Start, Update and OnTriggerEnter.
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var component in components)
            {
                var method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Camera : Behaviour
    {
    }

    public class Collider : Component
    {
    }

    // Moves over flat ground at y = 0: a move that would end below it stops on it and is grounded.
    public class CharacterController : Collider
    {
        public bool isGrounded { get; private set; }

        public void Move(Vector3 motion)
        {
            var end = transform.position + motion;
            isGrounded = end.y <= 0;
            if (isGrounded)
            {
                end.y = 0;
            }
            transform.position = end;
        }
    }

    // With no parents, local and world position and rotation are the same.
    public class Transform : Component
    {
        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = new Quaternion(System.Numerics.Quaternion.Identity);

        public Vector3 localPosition { get => position; set => position = value; }
        public Quaternion localRotation { get => rotation; set => rotation = value; }
        public Vector3 right => rotation * new Vector3(1, 0, 0);

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            rotation = new Quaternion(Quaternion.Euler(eulers.x, eulers.y, eulers.z).numerics * rotation.numerics);
        }

        // Moves along the transform's own axes.
        public void Translate(float x, float y, float z)
        {
            position += rotation * new Vector3(x, y, z);
        }
    }
}
