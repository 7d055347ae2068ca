// Stand-in for Behavior Designer's Behavior and BehaviorTree: the tree's variables and its enabled state.
// The task graph is authored data and is not rebuilt; AddTask (stand-in only) attaches a task the caller runs.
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

        private Dictionary<string, SharedVariable> Variables => m_Variables ??= new Dictionary<string, SharedVariable>();

        public bool isRunning { get; private set; }

        public void EnableBehavior()
        {
            isRunning = true;
        }

        public void DisableBehavior()
        {
            isRunning = false;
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

        public Task AddTask(Task task)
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
            return task;
        }
    }

    public class BehaviorTree : Behavior
    {
    }
}
