/*
 * Sets fixed movement, a 0.01 stopping distance and collision detection, then adds each movement
 * vector straight to the position.
 */
using UnityEngine;

public class SimpleMoveWidget : MoveWidget
{
    protected override void initilize()
    {
        UseFixedMove(true);
        StoppingDistance = 0.01f;
        DetectCollisions(true);
    }

    protected override void moveHandler(Vector3 movement)
    {
        base.moveHandler(movement);

        transform.position += movement;
    }
}
