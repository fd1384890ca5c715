/*
 * Groups Move objects so they can be started or stopped together, called in the order they were
 * added.
 */
using System.Collections.Generic;

public class MoveAnimation
{
    public List<Move> moves;

    public MoveAnimation()
    {
        moves = new List<Move>();
    }

    public void addSubAnimation(Move m)
    {
        // Duplicates are not filtered, so a Move added twice gets run and stopped twice.
        moves.Add(m);
    }

    public void startAnimation()
    {
        foreach(Move m in moves)
        {
            m.run();
        }
    }

    public void stopAnimation()
    {
        foreach (Move m in moves)
        {
            m.stop();
        }
    }
}
