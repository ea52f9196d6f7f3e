/*
 * Wraps one CareerSubtask with completed and new flags. Both start false and change only through
 * the setters.
 */
using UnityEngine;

public class SubtaskStatus 
{
    private CareerSubtask subTask;
    private bool completed;
    private bool isNew;

    public SubtaskStatus(CareerSubtask subTask)
    {
        this.subTask = subTask;
        completed = false;
    }

    public CareerSubtask SubTask
    {
        get { return subTask; }
    }

    public bool Completed
    {
        get { return completed; }
    }

    public bool IsNew
    {
        get { return isNew; }
    }

    public void SetCompleted(bool value)
    {
        completed = value;
    }

    public void SetIsNew(bool value)
    {
        isNew = value;
    }
}
