// Stand-in for Behavior Designer's Behavior and BehaviorTree: the tree's variables and its task graph, run once a frame.
// The graph (RootTask, stand-in only) is serialized with the prefab, so each instance runs its own copy.
using System;
using System.Collections.Generic;
using System.Reflection;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    public abstract class Behavior : MonoBehaviour
    {
        [NonSerialized] private Dictionary<string, SharedVariable> m_Variables;
        [NonSerialized] private int m_Run;

        private Dictionary<string, SharedVariable> Variables => m_Variables ??= new Dictionary<string, SharedVariable>();

        public Task RootTask { get; set; }

        public bool isRunning { get; private set; }

        // Loads the graph (variables bound, OnAwake) and starts it from its root; a running tree goes on.
        public void EnableBehavior()
        {
            if (isRunning)
            {
                return;
            }
            isRunning = true;
            m_Run++;
            if (RootTask != null)
            {
                Load(RootTask);
            }
        }

        // Stops the tree: its running tasks end.
        public void DisableBehavior()
        {
            if (!isRunning)
            {
                return;
            }
            isRunning = false;
            m_Run++;
            RootTask?.Stop();
        }

        private void Update()
        {
            if (!isRunning || RootTask == null)
            {
                return;
            }
            int run = m_Run;
            if (RootTask.Tick() != TaskStatus.Running && run == m_Run)
            {
                isRunning = false;
            }
        }

        public SharedVariable GetVariable(string name)
        {
            Variables.TryGetValue(name, out var variable);
            return variable;
        }

        public void SetVariableValue(string name, object value)
        {
            var variable = GetVariable(name);
            if (variable == null)
            {
                variable = value switch
                {
                    bool => new SharedBool(),
                    float => new SharedFloat(),
                    int => new SharedInt(),
                    Vector3 => new SharedVector3(),
                    GameObject => new SharedGameObject(),
                    Transform => new SharedTransform(),
                    _ => null
                };
                if (variable == null)
                {
                    return;
                }
                variable.Name = name;
                Variables[name] = variable;
            }
            variable.SetValue(value);
        }

        // Binds a task to this tree: a named shared variable becomes the tree's variable of that name.
        private void Load(Task task)
        {
            task.Bind(this);
            for (var type = task.GetType(); type != typeof(Task); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!typeof(SharedVariable).IsAssignableFrom(field.FieldType))
                    {
                        continue;
                    }
                    var variable = (SharedVariable)field.GetValue(task);
                    if (variable == null && !field.FieldType.IsAbstract)
                    {
                        field.SetValue(task, Activator.CreateInstance(field.FieldType));
                    }
                    else if (variable != null && !string.IsNullOrEmpty(variable.Name))
                    {
                        var shared = GetVariable(variable.Name);
                        if (shared == null)
                        {
                            Variables[variable.Name] = variable;
                        }
                        else
                        {
                            field.SetValue(task, shared);
                        }
                    }
                }
            }
            task.OnAwake();
            if (task is ParentTask parent)
            {
                parent.children.ForEach(Load);
            }
        }
    }

    public class BehaviorTree : Behavior
    {
    }
}
