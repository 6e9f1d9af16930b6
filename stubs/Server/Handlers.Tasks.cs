// Stand-in for the game server: the daily tasks (type_dailyTask), their progress from what the player did today, and
// the daily task page's title tab (4013); 4000 pays a finished task's or achievement's rewards (Handlers.Social.cs).
using System;
using System.Collections.Generic;

namespace GameServer
{
	public partial class Handlers
	{
		class TaskDay
		{
			public string Day;
			public readonly Dictionary<string, int> Done = new Dictionary<string, int>();
			public readonly HashSet<string> Claimed = new HashSet<string>();
		}

		// uid -> what the player did today (functionId -> count) and the tasks claimed today.
		readonly Dictionary<string, TaskDay> taskDays = new Dictionary<string, TaskDay>();

		TaskDay Today(Player p)
		{
			string day = DateTime.Now.ToString("yyyy-MM-dd");
			TaskDay d;
			if (!taskDays.TryGetValue(p.Uid, out d) || d.Day != day) taskDays[p.Uid] = d = new TaskDay { Day = day };
			return d;
		}

		// A thing the player did (a type_dailyTask functionId): counted for today's tasks.
		void CountDone(Player p, string functionId)
		{
			int n;
			Today(p).Done.TryGetValue(functionId, out n);
			Today(p).Done[functionId] = n + 1;
			Ever(p).TryGetValue(functionId, out n);
			Ever(p)[functionId] = n + 1;
		}

		// functionId "login": logged in today; any other: the count of CountDone today.
		int Progress(Player p, string functionId)
		{
			if (functionId == "login")
				return new DateTime(1970, 1, 1).AddMilliseconds(p.Num("logintime")).ToLocalTime().ToString("yyyy-MM-dd") == Today(p).Day ? 1 : 0;
			int n;
			return Today(p).Done.TryGetValue(functionId, out n) ? n : 0;
		}

		// One UserDailyTaskKey row; state 1 claimed, 2 under way, 3 finished and not yet claimed.
		Dictionary<string, object> TaskEntry(Player p, string id)
		{
			Table t = T["dailyTask"];
			int times = int.Parse(t.Get(id, "times", "1"));
			int progress = Math.Min(times, Progress(p, t.Get(id, "functionId")));
			string state = Today(p).Claimed.Contains(id) ? "1" : progress >= times ? "3" : "2";
			return Obj("id", id, "uid", p.Uid, "task", id, "type", "2", "progress", progress, "stamp", Store.Now(),
				"state", state, "submitTime", 0);
		}

		// The day's tasks and the achievements under way.
		List<object> DailyTasks(Player p)
		{
			var list = new List<object>();
			foreach (string id in T["dailyTask"].Ids) list.Add(TaskEntry(p, id));
			list.AddRange(Achievements(p, null));
			return list;
		}

		// The reply key "task" (UserDailyTaskMgr.ApplyDataBase): the tasks counting functionId, as they stand now.
		Dictionary<string, object> TaskUpdate(Player p, string functionId)
		{
			var list = new List<object>();
			foreach (string id in T["dailyTask"].Ids)
				if (T["dailyTask"].Get(id, "functionId") == functionId) list.Add(TaskEntry(p, id));
			list.AddRange(Achievements(p, functionId));
			return Obj("progress", list);
		}

		// 4001 -> GetDailyTaskData: the day's tasks.
		[Cmd("4001")]
		object DailyTaskList(Request r) { return Ok(DailyTasks(r.Player)); }

		// 4013 -> OpenTitlePage: the daily task page opens; data = the title tab (TitleTab). No "tasks": a reply carrying it
		// replaces the day's tasks and resets the bounty chest (HttpRequestControl), which a page opened again does not.
		[Cmd("4013")]
		object TaskPage(Request r) { return Ok(TitleTab(r.Player)); }

		// 4000 {task} -> GetDailyTaskReward: a finished task's rewards ("id&num;id&num") go to the record; data = the new
		// totals, "task" = the task now claimed.
		[Cmd("4000")]
		object ClaimTask(Request r)
		{
			Player p = r.Player;
			string id = r.Str("task");
			if (T["task"].Rows.ContainsKey(id)) return ClaimAchievement(p, id);
			if (!T["dailyTask"].Rows.ContainsKey(id)) return Info("task_not_exist");
			if (TaskEntry(p, id)["state"].ToString() != "3") return Info(Today(p).Claimed.Contains(id) ? "reward_already_got" : "task_not_finish");
			var data = new Dictionary<string, object>();
			foreach (string pair in T["dailyTask"].Get(id, "rewards", "0").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] kv = pair.Split('&');
				if (kv.Length == 2) GiveItem(p, kv[0], int.Parse(kv[1]), data);
			}
			Today(p).Claimed.Add(id);
			var reply = Ok(data);
			reply["task"] = Obj("progress", new List<object> { TaskEntry(p, id) });
			return reply;
		}
	}
}
