// Stand-in for the game's server, in process: it takes a request as JSON and gives the reply as
// JSON, or null where the server sends no reply. It keeps a wallet, the packet tokens it issued,
// the withdrawal orders and a table of switches, and computes every answer from the request and
// that state.
using System.Collections.Generic;
using LitJson;

public static class GameServer
{
    const int DoublePacketType = 2;
    const int WithdrawalThresholdCents = 1000;

    class Packet
    {
        public int type, cents;
        public bool opened, doubled;
    }

    // option id, value1, value2
    static readonly string[][] switches =
    {
        new[] { "1501", "1", "" },
        new[] { "1601", "3", "" },
        new[] { "1602", "2", "" },
        new[] { "1701", "1", "" },
        new[] { "1702", "1", "" },
        new[] { "1703", "1", "" },
        new[] { "1704", "1", "" },
        new[] { "2001", "1", "5" },
        new[] { "2002", "1", "" },
        new[] { "2003", "1", "" },
    };

    static int balanceCents, tokens, openedPackets;
    static readonly Dictionary<string, Packet> packets = new Dictionary<string, Packet>();
    static readonly List<JsonData> orders = new List<JsonData>();

    internal static void Clear()
    {
        balanceCents = tokens = openedPackets = 0;
        packets.Clear();
        orders.Clear();
    }

    public static string Request(string json)
    {
        JsonData request = JsonMapper.ToObject(json);
        JsonData reply = new JsonData();
        switch ((string)request["cmd"])
        {
            case "packetInfo":
                string token = "T" + (++tokens);
                packets[token] = new Packet { type = (int)request["packetType"], cents = 30 + 10 * ((tokens - 1) % 5) };
                reply["resultCode"] = 0;
                reply["packetType"] = (int)request["packetType"];
                reply["packetToken"] = token;
                break;
            case "openPacket":
                Packet p = Find(request);
                if (p == null || p.opened) return null;
                p.opened = true;
                balanceCents += p.cents;
                reply["packet"] = PacketJson(p, ++openedPackets == 1 ? 1 : 0, 1);
                reply["wallet"] = Wallet();
                break;
            case "doublePacket":
                p = Find(request);
                if (p == null || !p.opened || p.doubled || p.type != DoublePacketType) return null;
                p.doubled = true;
                balanceCents += p.cents;
                reply["packet"] = PacketJson(p, 0, 2);
                reply["wallet"] = Wallet();
                break;
            case "myEat":
                reply["wallet"] = Wallet();
                break;
            case "withdraw":
                int cents = (int)System.Math.Round((double)request["amount"] * 100);
                JsonData order = null;
                if (cents > 0 && cents <= balanceCents)
                {
                    balanceCents -= cents;
                    order = new JsonData();
                    order["orderId"] = "W" + (orders.Count + 1);
                    order["amount"] = cents / 100.0;
                    orders.Add(order);
                }
                reply["wallet"] = Wallet();
                reply["withdrawalOrder"] = order;
                break;
            case "history":
                reply["orders"] = new JsonData();
                reply["orders"].SetJsonType(JsonType.Array);
                foreach (JsonData o in orders) reply["orders"].Add(o);
                break;
            case "switch":
                string id = (string)request["optionId"];
                reply["optionId"] = id;
                reply["value"] = "0";
                foreach (string[] s in switches)
                    if (s[0] == id) reply["value"] = s[1];
                break;
            case "allSwitches":
                reply["items"] = new JsonData();
                reply["items"].SetJsonType(JsonType.Array);
                foreach (string[] s in switches)
                {
                    JsonData item = new JsonData();
                    item["optionId"] = s[0];
                    item["value1"] = s[1];
                    item["value2"] = s[2];
                    reply["items"].Add(item);
                }
                break;
            default:
                return null;
        }
        return reply.ToJson();
    }

    static Packet Find(JsonData request)
    {
        Packet p;
        packets.TryGetValue((string)request["token"], out p);
        return p;
    }

    static JsonData PacketJson(Packet p, int firstTimeFlag, int multiple)
    {
        JsonData d = new JsonData();
        d["packetType"] = p.type;
        d["firstTimeFlag"] = firstTimeFlag;
        d["amount"] = p.cents / 100.0;
        d["multiple"] = multiple;
        return d;
    }

    static JsonData Wallet()
    {
        JsonData w = new JsonData();
        w["balance"] = balanceCents / 100.0;
        w["moreXWithdrawalAmount"] = System.Math.Max(0, WithdrawalThresholdCents - balanceCents) / 100.0;
        return w;
    }
}
