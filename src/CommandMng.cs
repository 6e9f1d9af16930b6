using System;
using System.Collections.Generic;

/// <summary>
/// Commands queued for one AI and run on the AI's own update, one Tick per frame, in the order they
/// came. Nothing in this program queues any yet.
/// </summary>
public class CommandMng
{
	private readonly AI ai;
	private readonly Queue<Action<AI>> commands = new Queue<Action<AI>>();

	public CommandMng(AI ai)
	{
		this.ai = ai;
	}

	/// <summary>
	/// Runs the commands queued before this frame; ones added while running wait for the next.
	/// </summary>
	public void Tick()
	{
		int count = commands.Count;
		for (int i = 0; i < count; i++)
		{
			commands.Dequeue()(ai);
		}
	}
}
