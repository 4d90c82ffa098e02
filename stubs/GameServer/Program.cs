// Stand-in for the game's server (the real one is not on this machine): a small loopback TCP
// program for Key (src/Key.cs). Each request is one line "CMD|name|...", each reply one line (line
// breaks inside a reply are sent as the two characters \n). Everything is kept in memory and every
// reply is computed from what the players sent.
// Address: first argument or env GAME_SERVER ("host:port"), default 127.0.0.1:7777.
// Quiz: quiz.txt beside the program (or the file in env GAME_QUIZ), one line
// "title|optionA|optionB|answer|open", read on each request; the answer (1/2) counts once open is 0.
using System.Net;
using System.Net.Sockets;
using System.Text;

const int MYS = 5;            // 5 瓶蓝药水的价格
const int JCC = 5;            // 竞猜下注
const int JCCJL = 10;         // 竞猜猜对的奖励
const int PKTimes = 10;       // 每天的挑战次数
const float BossMax = 1000000; // 世界BOSS血量

string addr = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("GAME_SERVER") ?? "127.0.0.1:7777";
string quizPath = Environment.GetEnvironmentVariable("GAME_QUIZ") ?? Path.Combine(AppContext.BaseDirectory, "quiz.txt");
var players = new Dictionary<string, Wanjia>();
var reports = new List<string>(); // 战报, newest first
float bossHP = BossMax;

string[] hp = addr.Split(':');
var listener = new TcpListener(Dns.GetHostAddresses(hp[0])[0], int.Parse(hp[1]));
listener.Start();
Console.WriteLine("listening on " + addr);
while (true)
{
    TcpClient client = listener.AcceptTcpClient();
    _ = Task.Run(() => Serve(client));
}

void Serve(TcpClient c)
{
    using (c)
    {
        var s = c.GetStream();
        var r = new StreamReader(s, new UTF8Encoding(false));
        var w = new StreamWriter(s, new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\n" };
        string line;
        while ((line = r.ReadLine()) != null)
        {
            string reply;
            lock (players) reply = Reply(line.Split('|'));
            w.WriteLine(reply.Replace("\r\n", "\\n"));
        }
    }
}

string Reply(string[] f)
{
    if (f[0] == "Boss")
    {
        // 世界BOSS: HP after the damage; a dead boss comes back full for the next hit
        bossHP = Math.Max(0, bossHP - float.Parse(f[1]));
        string left = bossHP.ToString();
        if (bossHP <= 0) bossHP = BossMax;
        return left;
    }
    if (f[0] == "phb")
    {
        if (f.Length > 1) Figures(Get(f[1]), f);
        return Boards();
    }
    if (f[0] == "GaiMing")
    {
        // 改名 "GaiMing|old|new": the old name's record moves to the new one; a taken name is refused
        if (players.ContainsKey(f[2])) return "0";
        Wanjia old = Get(f[1]);
        players.Remove(f[1]);
        players[f[2]] = old;
        old.name = f[2];
        return "1";
    }
    Wanjia p = Get(f[1]);
    string[] q = f[0].StartsWith("JCC") ? File.ReadAllLines(quizPath)[0].Split('|') : null;
    switch (f[0])
    {
        case "ChaPB": return Pb(p, 0);
        case "MYS": return Pb(p, -MYS);
        case "CSJ": case "HDJP": case "slmtIn": case "slmtOut": case "slmtNext":
            Figures(p, f);
            return "1";
        case "JCC1": return $"{q[0]}|{q[1]}|{q[2]}|{JccState(p, q)}|{q[4]}";
        case "JCCXZ1":
            if (q[4] == "0" || p.betTitle == q[0]) return "0|" + p.pb;
            string bet = Pb(p, -JCC);
            if (bet[0] == '1')
            {
                p.betTitle = q[0];
                p.bet = int.Parse(f[2]);
                p.claimed = false;
            }
            return bet;
        case "JCCLJ1":
            string st = JccState(p, q);
            if (st != "11" && st != "22") return "0|" + p.pb;
            p.claimed = true;
            return Pb(p, JCCJL);
        case "PKSJ":
            p.pkData = f[2];
            return "1";
        case "PKPP":
            // 匹配: another player with uploaded data, the nearest score first
            var opps = players.Values.Where(o => o != p && o.pkData != null).ToList();
            if (opps.Count == 0) return "";
            int near = opps.Min(o => Math.Abs(o.score - p.score));
            opps = opps.Where(o => Math.Abs(o.score - p.score) == near).ToList();
            Wanjia opp = opps[Random.Shared.Next(opps.Count)];
            return $"{opp.name}|{opp.score}|{opp.pkData}";
        case "GETPKJF":
            Tries(p);
            return p.score + "," + (PKTimes - p.pkUsed);
        case "pkwin": case "pklost":
            bool win = f[0] == "pkwin";
            Tries(p);
            p.pkUsed = Math.Min(PKTimes, p.pkUsed + 1);
            p.score = Math.Max(0, p.score + (win ? 1 : -1));
            Wanjia other = Find(f[2]);
            if (other != null) other.score = Math.Max(0, other.score + (win ? -1 : 1));
            reports.Insert(0, $"{Show(p.name)} 挑战 {Show(f[2])} {(win ? "胜利" : "失败")}");
            if (reports.Count > 10) reports.RemoveAt(10);
            return "1";
    }
    // Any other "CMD|name|n" (CPB2 adds, GaiMing2 / XiDian2 / XJQHS / XJQHSSR / DHSSR / ... charge)
    return f.Length > 2 && int.TryParse(f[2], out int n) ? Pb(p, n) : "0";
}

Wanjia Get(string name)
{
    if (!players.TryGetValue(name, out Wanjia p)) players[name] = p = new Wanjia { name = name };
    return p;
}

// The opponent's name may be the part before '=' only
Wanjia Find(string name) => players.GetValueOrDefault(name) ?? players.Values.FirstOrDefault(o => Show(o.name) == Show(name));

string Pb(Wanjia p, int n)
{
    if (p.pb + n < 0) return "0|" + p.pb;
    p.pb += n;
    return "1|" + p.pb;
}

void Tries(Wanjia p)
{
    if (p.pkDay != DateTime.Today) p.pkUsed = 0;
    p.pkDay = DateTime.Today;
}

// Key adds "|name|level|towerLayer|towerBest|kills" to the commands that carry no name
void Figures(Wanjia p, string[] f)
{
    if (f.Length < 6) return;
    p.level = (int)float.Parse(f[2]);
    if (f[0].StartsWith("slmt"))
    {
        if (p.towerDay != DateTime.Today) p.towerToday = 0;
        p.towerDay = DateTime.Today;
        p.towerToday = Math.Max(p.towerToday, int.Parse(f[3]));
    }
    p.towerBest = Math.Max(p.towerBest, int.Parse(f[4]));
    p.kills = int.Parse(f[5]);
}

string JccState(Wanjia p, string[] q)
{
    if (p.betTitle != q[0]) return "0";
    if (q[4] != "0" || q[3] == "0") return p.bet.ToString();
    if (p.claimed) return "4";
    string s = $"{p.bet}{p.bet}";
    return p.bet.ToString() == q[3] ? s : s + "9";
}

// 5 boards of 10 "name,value" lines (level, today's tower, best tower, kills, PK score), then the
// reports between '-'
string Boards()
{
    var lines = new List<string>();
    var boards = new Func<Wanjia, int>[] {
        o => o.level, o => o.towerDay == DateTime.Today ? o.towerToday : 0, o => o.towerBest, o => o.kills, o => o.score };
    foreach (var v in boards)
    {
        // The level board lists every player; the others those with a figure above 0.
        lines.AddRange(players.Values.Where(o => v == boards[0] || v(o) > 0).OrderByDescending(v).Take(10)
            .Select(o => Show(o.name) + "," + v(o)).Concat(Enumerable.Repeat(",", 10)).Take(10));
    }
    return string.Join("\r\n", lines) + "\r\n-" + string.Join("\r\n", reports) + "-";
}

// Shown name: the part before '=', without the board's separators
string Show(string name) => name.Split('=')[0].Replace("-", "－").Replace(",", "，");

class Wanjia
{
    public string name, pkData, betTitle;
    public int pb, level, towerToday, towerBest, kills, score, pkUsed, bet;
    public bool claimed;
    public DateTime towerDay, pkDay;
}
