/*
 * Serializable record of a task name, empty by default, and whether that task is finished.
 */
using System;

[Serializable]
public class TaskFinishInforModel
{
    public bool IsFinishTask;
    public string TaskName = string.Empty;
}
