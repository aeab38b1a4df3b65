/*
 * Draws an editor gizmo at this object's position in _myColor: a sphere of _radius or a cube of
 * _size, chosen by _myshape.
 */
using UnityEngine;

public class DrawPoint : MonoBehaviour {

    public enum Shape
    {
        Sphere,
        Cube
    }

    public Shape _myshape = Shape.Sphere;
    public Color _myColor;
    public Vector3 _size;
    public float _radius;
    
    void OnDrawGizmos()
    {
        Gizmos.color = this._myColor;
        switch (this._myshape)
        {
            case Shape.Sphere:
                Gizmos.DrawSphere(this.transform.position, this._radius);
                break;
            case Shape.Cube:
                Gizmos.DrawCube(this.transform.position, this._size);
                break;
        }
    }
}
