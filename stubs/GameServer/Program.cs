// Stand-in for the web gateway (the .php endpoints that run the game's SQL on its MySQL database) and the billing servers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using MySqlConnector;

namespace GameServer
{
	// An HTTP/1.1 proxy on 127.0.0.1: the game's requests arrive in absolute form through http_proxy and are answered here by file name.
	public static class Program
	{
		private static string ConnectionString;

		public static void Main(string[] args)
		{
			string socket = Environment.GetEnvironmentVariable("GAME_DB_SOCKET");
			if (string.IsNullOrEmpty(socket))
			{
				socket = "/tmp/gamedb/mysqld.sock";
			}
			ConnectionString = "Server=" + socket + ";Protocol=Unix;User ID=root;Database=compass2012";

			TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
			listener.Start();
			Console.WriteLine("listening " + ((IPEndPoint)listener.LocalEndpoint).Port);
			while (true)
			{
				TcpClient client = listener.AcceptTcpClient();
				Task.Run(() => Serve(client));
			}
		}

		private static void Serve(TcpClient client)
		{
			using (client)
			{
				NetworkStream stream = client.GetStream();
				string head = ReadHead(stream);
				string[] lines = head.Split("\r\n");
				string[] requestLine = lines[0].Split(' ');
				int length = 0;
				for (int i = 1; i < lines.Length; i++)
				{
					int colon = lines[i].IndexOf(':');
					if (colon < 0)
					{
						continue;
					}
					string name = lines[i].Substring(0, colon).Trim().ToLowerInvariant();
					string value = lines[i].Substring(colon + 1).Trim();
					if (name == "content-length")
					{
						length = int.Parse(value);
					}
					else if (name == "expect" && value.ToLowerInvariant() == "100-continue")
					{
						byte[] go = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
						stream.Write(go, 0, go.Length);
					}
				}
				byte[] body = new byte[length];
				stream.ReadExactly(body, 0, length);

				string path = requestLine.Length > 1 ? requestLine[1] : "/";
				if (path.StartsWith("http://"))
				{
					path = new Uri(path).AbsolutePath;
				}
				string file = path.Substring(path.LastIndexOf('/') + 1);

				int status;
				string answer;
				try
				{
					answer = Answer(file, ReadForm(Encoding.UTF8.GetString(body)), out status);
				}
				catch (Exception e)
				{
					status = 500;
					answer = e.Message;
				}
				byte[] bytes = Encoding.UTF8.GetBytes(answer);
				string reason = status == 200 ? "OK" : status == 404 ? "Not Found" : "Internal Server Error";
				string responseHead = "HTTP/1.1 " + status + " " + reason + "\r\nContent-Type: text/html; charset=utf-8\r\nContent-Length: " + bytes.Length + "\r\nConnection: close\r\n\r\n";
				byte[] headBytes = Encoding.ASCII.GetBytes(responseHead);
				stream.Write(headBytes, 0, headBytes.Length);
				stream.Write(bytes, 0, bytes.Length);
			}
		}

		private static string ReadHead(Stream stream)
		{
			List<byte> head = new List<byte>();
			while (head.Count < 4 || head[head.Count - 4] != '\r' || head[head.Count - 3] != '\n' || head[head.Count - 2] != '\r' || head[head.Count - 1] != '\n')
			{
				int b = stream.ReadByte();
				if (b < 0)
				{
					break;
				}
				head.Add((byte)b);
			}
			return Encoding.ASCII.GetString(head.ToArray());
		}

		// application/x-www-form-urlencoded, as WWWForm and MySQLWrapper post it.
		private static Dictionary<string, string> ReadForm(string body)
		{
			Dictionary<string, string> form = new Dictionary<string, string>();
			foreach (string pair in body.Split('&'))
			{
				int equal = pair.IndexOf('=');
				if (equal > 0)
				{
					form[WebUtility.UrlDecode(pair.Substring(0, equal))] = WebUtility.UrlDecode(pair.Substring(equal + 1));
				}
			}
			return form;
		}

		private static string Answer(string file, Dictionary<string, string> form, out int status)
		{
			status = 200;
			string statement;
			form.TryGetValue("mswstatement", out statement);
			switch (file)
			{
				case "getnowtime.php":
					return Run("SELECT NOW() AS DateTime", null);
				case "selectuserwrapper.php":
					return Run(statement, "UserCount");
				case "createselectuser.php":
					return CreateUser(statement, form["mswuniquedata"]);
				case "getdatabasetableinfo.php":
				case "selectupdatequerywrapper.php":
					return Run(statement, null, form);
				case "GoogleBilling2.php":
				case "TStoreBilling.php":
					// Never paid: the game takes an answer without "ok" as a failed purchase.
					return "fail";
			}
			status = 404;
			return "Not Found";
		}

		// Runs the posted statement(s) as they are, with the form's @Name fields as their parameters; answers the first
		// result set, or nothing when there is none.
		private static string Run(string sql, string firstColumn, Dictionary<string, string> form = null)
		{
			using (MySqlConnection connection = new MySqlConnection(ConnectionString))
			{
				connection.Open();
				using (MySqlCommand command = new MySqlCommand(sql, connection))
				using (MySqlDataReader reader = Bind(command, form).ExecuteReader())
				{
					string result = string.Empty;
					do
					{
						if (reader.FieldCount > 0 && result.Length == 0)
						{
							result = ResultBlock(reader, firstColumn);
						}
					}
					while (reader.NextResult());
					return result;
				}
			}
		}

		private static MySqlCommand Bind(MySqlCommand command, Dictionary<string, string> form)
		{
			foreach (KeyValuePair<string, string> field in form ?? new Dictionary<string, string>())
			{
				if (field.Key.StartsWith("@"))
				{
					command.Parameters.AddWithValue(field.Key, field.Value);
				}
			}
			return command;
		}

		// MSWResultParser's format: header of ;-separated names, rows after <br>, no trailing <br>.
		private static string ResultBlock(MySqlDataReader reader, string firstColumn)
		{
			string[] names = new string[reader.FieldCount];
			for (int i = 0; i < names.Length; i++)
			{
				names[i] = reader.GetName(i);
			}
			if (firstColumn != null)
			{
				names[0] = firstColumn;
			}
			StringBuilder sb = new StringBuilder("#begin_result#");
			sb.Append(string.Join(";", names));
			string[] values = new string[names.Length];
			while (reader.Read())
			{
				for (int i = 0; i < values.Length; i++)
				{
					object value = reader.GetValue(i);
					values[i] = value is DateTime ? ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture);
				}
				sb.Append("<br>").Append(string.Join(";", values));
			}
			sb.Append("#end_result#");
			return sb.ToString();
		}

		// The posted INSERT makes the user; the rows of the other per-user tables, which later statements update and join, are made here.
		private static string CreateUser(string insert, string name)
		{
			string[] tables = { "HVZ_ClientCharacTableInfoTStore", "HVZ_ClientItemTableInfoTStore", "HVZ_ClientWeaponTableInfoTStore", "HVZ_ClientMaterialTableInfoTStore", "HVZ_ClientRecordInfoTStore", "HVZ_UserTableInfoTStore" };
			long id = 0;
			using (MySqlConnection connection = new MySqlConnection(ConnectionString))
			{
				connection.Open();
				using (MySqlTransaction transaction = connection.BeginTransaction())
				{
					MySqlCommand count = new MySqlCommand("SELECT COUNT(*) FROM HVZ_ClientBaseTableInfoTStore WHERE UniqueName = @name", connection, transaction);
					count.Parameters.AddWithValue("@name", name);
					if (Convert.ToInt64(count.ExecuteScalar()) == 0)
					{
						MySqlCommand command = new MySqlCommand(insert, connection, transaction);
						command.ExecuteNonQuery();
						id = command.LastInsertedId;
						foreach (string table in tables)
						{
							MySqlCommand row = new MySqlCommand("INSERT INTO " + table + " (UserID, UniqueName) VALUES (@id, @name)", connection, transaction);
							row.Parameters.AddWithValue("@id", id);
							row.Parameters.AddWithValue("@name", name);
							row.ExecuteNonQuery();
						}
						transaction.Commit();
					}
				}
			}
			return "#begin_result#UserAutoID<br>" + id + "#end_result#";
		}
	}
}
