/*
 * Each Update copies the world position, rotation or both from bindTrans onto this object, chosen
 * by bindType. With None or a null bindTrans the object is left alone. Update uses the transform
 * cached in Awake.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class TransformBind : MonoBehaviour
{
    public enum BindType
    {
        None,
        Position,
        Rotation,
        Both,
    }

    [SerializeField]
    private Transform bindTrans;
    [SerializeField]
    private BindType bindType;
    
    private Transform myTrans;

    private void Awake()
    {
        myTrans = this.transform;
    }

    private void Update()
    {
        if (bindTrans != null)
        {
            switch (bindType)
            {
                case BindType.Position:
                    myTrans.position = bindTrans.position;
                    break;
                case BindType.Rotation:
                    myTrans.rotation = bindTrans.rotation;
                    break;
                case BindType.Both:
                    myTrans.position = bindTrans.position;
                    myTrans.rotation = bindTrans.rotation;
                    break;
                default:
                    break;
            }
        }
    }
}
