/*
 * Moves the object along a path of positions copied from MovePoints at Start, one segment at a
 * time. CurrentPoint and TargetPoint bound the current segment, Offset runs between 0 and 1 across
 * it over MoveTime seconds, and TargetPointNum records its index. LoopMode decides what happens at
 * each segment end: None stops at the last point, PingPong reverses at both ends, and
 * PingPongByStep also pauses after every segment. Circle goes from the last point back to the
 * first, and Repeat restarts from the first. Entering any of the Triggers switches IsWorking on.
 */
using UnityEngine;

public class ST_MoveBetweenPoints : MonoBehaviour
{
    public enum Loop
    {
        None,
        PingPong,
        Circle,
        Repeat,
        PingPongByStep
    }
    public Loop LoopMode;

    public Transform[] MovePoints;
    Vector3[] MovePositions;

    public ST_TriggerCheck[] Triggers;

    public int StartPoint = 0;
    public int TargetPointNum = 1;

    public float Offset = 0;

    Vector3 TargetPoint;
    Vector3 CurrentPoint;

    public bool IsWorking = true;
    public bool MoveForwardDirection = true;

    public float MoveTime = 5;

    float x, y, z;

    void Start()
    {
        MovePositions = new Vector3[MovePoints.Length];

        for (int i = 0; i < MovePoints.Length; i++)
        {
            MovePositions[i] = MovePoints[i].position;
        }

        // Start needs a position at StartPoint + 1, since the first segment runs from StartPoint
        // to the next point.
        CurrentPoint = MovePositions[StartPoint];
        TargetPoint = MovePositions[StartPoint + 1];
        TargetPointNum = StartPoint + 1;

    }

    void Update()
    {
        // Elements may be null, and triggers only ever turn IsWorking on, never off.
        for (int i = 0; i < Triggers.Length; i++)
        {
            if ((Triggers[i] != null) && (Triggers[i].IsTriggerEnter == true))
            {
                IsWorking = true;
            }
        }

        switch (LoopMode)
        {
            // None advances regardless of IsWorking and never wraps: it stays at the last point.
            case Loop.None:

                Offset += Time.deltaTime / MoveTime;

                if (Offset > 1)
                {
                    if (TargetPointNum < MovePositions.Length - 1)
                    {
                        NextPoint();
                    }
                    else
                    {
                        Offset = 1;
                    }
                }

                break;

            case Loop.PingPong:

                if ((MoveForwardDirection == true) && (IsWorking == true))
                {
                    Offset += Time.deltaTime / MoveTime;

                    if (Offset > 1)
                    {
                        if (TargetPointNum < MovePositions.Length - 1)
                        {
                            NextPoint();
                        }
                        else
                        {
                            // After this call MoveForwardDirection is false, so the backward block
                            // below runs in the same frame and the reverse starts at once.
                            PreviousPoint();
                        }
                    }
                }

                if ((MoveForwardDirection == false) && (IsWorking == true))
                {
                    Offset -= Time.deltaTime / MoveTime;

                    if (Offset < 0)
                    {
                        if (TargetPointNum > 0)
                        {
                            PreviousPoint();

                        }
                        else
                        {
                            NextPoint();
                        }
                    }
                }

                break;

            case Loop.PingPongByStep:

                if ((MoveForwardDirection == true) && (IsWorking == true))
                {
                    Offset += Time.deltaTime / MoveTime;

                    if (Offset > 1)
                    {
                        if (TargetPointNum < MovePositions.Length - 1)
                        {
                            NextPoint();
                        }
                        else
                        {
                            PreviousPoint();
                        }

                        // Clearing IsWorking stops the object after each segment; it moves on when
                        // a Triggers element reports an entry in a later Update.
                        IsWorking = false;
                    }
                }

                if ((MoveForwardDirection == false) && (IsWorking == true))
                {
                    Offset -= Time.deltaTime / MoveTime;

                    if (Offset < 0)
                    {
                        if (TargetPointNum > 0)
                        {
                            PreviousPoint();

                        }
                        else
                        {
                            NextPoint();
                        }

                        IsWorking = false;
                    }
                }

                break;

            case Loop.Circle:
                if (IsWorking == true)
                {
                    Offset += Time.deltaTime / MoveTime;

                    if (Offset > 1)
                    {
                        if (TargetPointNum < MovePositions.Length - 1)
                        {
                            NextPoint();
                        }
                        else
                        {
                            // The closing segment runs from the last point to index 0, and the
                            // next overflow then continues with 0 to 1.
                            ToFirstPoint();
                        }
                    }
                }
                break;

            case Loop.Repeat:
                if (IsWorking == true)
                {
                    Offset += Time.deltaTime / MoveTime;

                    if (Offset > 1)
                    {
                        if (TargetPointNum < MovePositions.Length - 1)
                        {
                            NextPoint();
                        }
                        else
                        {
                            // Unlike Circle, the object jumps straight back to the first point
                            // with no return leg.
                            FromFirstPoint();
                        }
                    }
                }
                break;

        }

        if (IsWorking == true)
        {
            // Mathf.Lerp clamps Offset, so an overshoot past 1 within a frame still lands on the
            // end point.
            x = Mathf.Lerp(CurrentPoint.x, TargetPoint.x, Offset);
            y = Mathf.Lerp(CurrentPoint.y, TargetPoint.y, Offset);
            z = Mathf.Lerp(CurrentPoint.z, TargetPoint.z, Offset);

            transform.position = new Vector3(x, y, z);

        }


    }

    /// <summary>
    /// Precondition: TargetPointNum + 1 must be a valid index into MovePositions.
    /// </summary>
    void NextPoint()
    {
        Offset = 0;
        CurrentPoint = MovePositions[TargetPointNum];
        TargetPoint = MovePositions[TargetPointNum + 1];
        MoveForwardDirection = true;
        TargetPointNum++;
    }

    /// <summary>
    /// Going backward, the segment keeps the lower index in CurrentPoint, runs Offset from 1 down
    /// to 0, and leaves TargetPointNum on the lower index. Trace with three points, moving forward
    /// on 1 to 2: at the end this call gives segment 1 to 2 with Offset 1 and TargetPointNum 1.
    /// When Offset drops below 0, the next call gives 0 to 1 with TargetPointNum 0, and then
    /// NextPoint turns forward on 0 to 1.
    /// </summary>
    void PreviousPoint()
    {
        Offset = 1;
        CurrentPoint = MovePositions[TargetPointNum - 1];
        TargetPoint = MovePositions[TargetPointNum];
        MoveForwardDirection = false;
        TargetPointNum--;
    }

    void ToFirstPoint()
    {
        Offset = 0;
        CurrentPoint = MovePositions[TargetPointNum];
        TargetPoint = MovePositions[0];
        MoveForwardDirection = true;
        TargetPointNum = 0;
    }

    void FromFirstPoint()
    {
        Offset = 0;
        CurrentPoint = MovePositions[0];
        TargetPoint = MovePositions[1];
        MoveForwardDirection = true;
        TargetPointNum = 1;
    }

}
