/*
 * Serves a small JSON sync API over HTTP on port 9000 and advertises a "_wasync._tcp" Bonjour
 * service under the machine name. Each request is handed from the listener thread to
 * SynchronizingObject. GET either returns rows changed since a date, IDs deleted since a date, or
 * the current UTC time. POST either upserts or deletes the records it carries. The recordsAdded,
 * recordsChanged and recordsDeleted fields carry counts from the Process methods into
 * CreateJsonObject. SynchronizingObject must be assigned before the first request, because the
 * handler reads it without a null check.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Linq;
using ALROREN.Shared;
using System.Threading;
using System.ComponentModel;
using System.IO;

using HttpServer;
using HttpServer.Headers;
using ZeroconfService;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WA {
	public class WebServer {
		private static WebServer instance;
		public const string kRefreshManagerWindow = "RefreshManagerWindow";

		// MARK: Properties

		public static WebServer Instance {
			// The first read of Instance runs the constructor, which opens the port and publishes
			// the service.
			get { return instance ?? (instance = new WebServer()); }
		}

		// MARK: Constructors

		private WebServer() {
			// Each service starts in its own try, so a Bonjour failure is only logged and the HTTP
			// listener still starts, and the other way round.
			try {
				// Broadcast as a Bonjour service
				PublishService();
			} catch (Exception ex) {
				LogHelper.LogException("Publish Bonjour service" , ex);
			}

			try {
				// Use the HTTP server
				listener = HttpListener.Create(System.Net.IPAddress.Any, 9000);
				listener.RequestReceived += WebRequestReceived;
				listener.Start(1);
				LogHelper.LogInfo("Web server started on port 9000...");

			} catch (Exception ex) {
				LogHelper.LogException("Start web server", ex);
			}
		}

		// MARK: Service handlers

		void WebRequestReceived(object sender, RequestEventArgs e) {
			// On the listener thread the handler calls itself again through Invoke, so the
			// database work and notifications run on the synchronizing thread. The second call
			// sees InvokeRequired false and falls through to the processing below.
			if (SynchronizingObject.InvokeRequired) {
				// synchronize request and Post to Manager window
				if (e.Request.Uri.ToString().Equals(lastUri)) {
					// ignore duplicate request from iOS URLSession bug
					e.IsHandled = true;
					return;
				}
				// The comparison uses the full URI including its query string, so a request for
				// another table or date is never dropped.
				lastUri = e.Request.Uri.ToString();
				Thread.Sleep(100); // wait for request to be processed (MUST BE SMALLER THAN iOS TIMEOUT)
				try {
					// Invoke is synchronous, so the response body is written before this call
					// returns to the listener.
					SynchronizingObject.Invoke(new EventHandler<RequestEventArgs>(WebRequestReceived), new object[] { sender, e });
				} finally {
					// a request that failed is not taken for a duplicate of the next one
					lastUri = "";
				}
				return;
			}
			LogHelper.LogInfo($"Web request received: {e.Request.Uri}");

			string jsonResult = (e.Request.Method == Method.Post) ? ProcessPostMessage(e.Request) : ProcessGetMessage(e.Request);
			// Only the GET readers return null: an unsafe table name, a failed query, or a missing
			// schema.
			if (jsonResult == null) {
				// no table could be read for the request
				e.Response.Status = System.Net.HttpStatusCode.BadRequest;
				jsonResult = "";
			}

			var data = System.Text.Encoding.UTF8.GetBytes(jsonResult);
			e.Response.ContentType = new ContentTypeHeader("application/json");
			e.Response.Body.Write(data, 0, data.Length);
			// Clearing the last URI lets the same request be made again later.
			lastUri = "";
		}

		// MARK: Public functions

		public void StopServices() {
			// Both stops share one try, so an exception from listener.Stop leaves netService.Stop
			// unrun.
			try {
				listener.Stop();
				netService?.Stop();
			} catch (Exception ex) {
				LogHelper.LogException("StopServices", ex);
			}
		}

		// MARK: Private functions

		private static bool IsSafeName(string name, string extraChars = "") {
			// Accepts only letters, digits, '_' and any character in extraChars, and rejects null
			// or empty. For example "WA5Items" passes and "Items;x" fails. With ", " the value
			// "Name, Date" passes as an order-by list.
			return !string.IsNullOrEmpty(name) && name.All(ch => char.IsLetterOrDigit(ch) || ch == '_' || extraChars.IndexOf(ch) >= 0);
		}

		/// <summary>
		/// Doubles single quotes so a value can sit inside a SQL string literal, so O'Brien becomes
		/// O''Brien. Null becomes an empty literal.
		/// </summary>
		private static string Quote(string value) {
			return (value ?? "").Replace("'", "''");
		}

		/// <summary>
		/// A non-null records list goes out as-is. Otherwise the counters left by the last Process
		/// call are chosen by status: "deleted" sends RecordsDeleted, and any other status sends
		/// RecordsAdded and RecordsChanged.
		/// </summary>
		private String CreateJsonObject(string tableName, string status, string sinceDate, IList records) {
			var result = new Dictionary<string, object> {
				["tableName"] = tableName,
				["status"] = status,
				["sinceDate"] = sinceDate
			};
			if (records != null) {
				result["records"] = records;
			} else if (status.Equals("deleted")) {
				result["RecordsDeleted"] = recordsDeleted;
			} else {
				result["RecordsAdded"] = recordsAdded;
				result["RecordsChanged"] = recordsChanged;
			}

			return JsonConvert.SerializeObject(result);
		}

		private DbDataReader GetDataReader(string tableName, string tableKey, bool deleted, string sinceDate) {
			try {
				string query;

				// Deletions are read from the WA5Journal table, not from the data table, so only
				// the TableID values of Deleted entries come back.
				if (deleted) {
					int tableAction = (int)JournalAction.Deleted;
					query = $"select TableID from WA5Journal where (tableAction={tableAction}) and (tableName = '{Quote(tableName)}') and (tableTime >= '{Quote(sinceDate)}')";
					LogHelper.LogInfo(query);

				} else {
					if (!IsSafeName(tableName)) { return null; }
					query = "select * from " + tableName;
					// A sinceDate containing "0000", such as an all-zero date, is treated like an
					// empty one and returns the whole table.
					if ((sinceDate != string.Empty) && !sinceDate.Contains("0000")) {
						query += " where Updated >= '" + Quote(sinceDate) + "'";
					}
					if ((tableKey != string.Empty) && IsSafeName(tableKey, ", ")) {
						query += " order by " + tableKey;
					}
				}
				return DatabaseUtils.OpenReader(query);
			} catch (Exception ex) {
				LogHelper.LogException("GetDataReader tableName=" + tableName, ex);
			}
			return null;
		}

		/// <summary>
		/// Also closes the shared DatabaseUtils connection, so it is called once per reader after
		/// its rows are consumed.
		/// </summary>
		private void CloseDataReader(DbDataReader reader) {
			reader.Close();
			reader.Dispose();
			DatabaseUtils.Connection.Close();
		}

		private string BuildChangedRecordsList(string tableName, string tableKey, string sinceDate) {
			LogHelper.LogInfo("BuildChangedRecordsList...");

			DbDataReader r = GetDataReader(tableName, tableKey, false, sinceDate);
			DataTable schemaTable = r?.GetSchemaTable();

			if (schemaTable == null) { return null; }
			List<Dictionary<string, object>> records = new List<Dictionary<string, object>>();

			while (r.Read()) {
				Dictionary<string, object> rec = new Dictionary<string, object>();
				foreach (DataRow col in schemaTable.Rows) {
					try {
						// Column names are upper-cased both as JSON keys and for the reader
						// lookup.
						string colName = ((string)col["ColumnName"]).ToUpper();
						// Database nulls become the string "NULL", which ProcessChangedRecords
						// turns back into SQL NULL.
						if (r[colName] == DBNull.Value) {
							rec.Add(colName, "NULL");
							continue;
						}

						string dataTypeName = (string)col["DataTypeName"];
						if (dataTypeName.Equals("BOOLEAN")) {
							bool flag = (bool)r[colName];
							rec.Add(colName, flag ? 1 : 0);
							continue;
						}

						if (dataTypeName.Equals("INTEGER")) {
							// Unboxing to long needs the provider to return Int64. Any other boxed
							// type throws, and the catch below then leaves this column out of the
							// record.
							long val = (long)r[colName];
							rec.Add(colName, val);
							continue;
						}

						if (dataTypeName.Equals("DATE")) {
							DateTime time = (DateTime)r[colName];
							rec.Add(colName, time.ToString("yyyy-MM-dd"));
							continue;
						}

						if (dataTypeName.Equals("TIMESTAMP")) {
							DateTime time = (DateTime)r[colName];
							rec.Add(colName, time.ToString("yyyy-MM-dd HH:mm:ss"));
							continue;
						}

						rec.Add(colName, Convert.ToString(r[colName]));

					} catch (Exception ex) {
						LogHelper.LogException("BuildChangedRecordsList tableName=" + tableName, ex);
					}
				}
				records.Add(rec);
			}
			CloseDataReader(r);

			LogHelper.LogInfo(String.Format("RESPONSE tableName={0} deleted={1} sinceDate={2} count={3}", tableName, false, sinceDate, records.Count));

			return CreateJsonObject(tableName, "changed", sinceDate, records);
		}

		private string BuildDeletedRecordsList(string tableName, string sinceDate) {
			LogHelper.LogInfo("BuildDeletedRecordsList...");

			DbDataReader r = GetDataReader(tableName, "", true, sinceDate);
			if (r == null) { return null; }
			List<string> records = new List<string>();

			try {
				while (r.Read()) {
					records.Add(Convert.ToString(r["TableID"]));
				}
			} catch (Exception ex) {
				LogHelper.LogException("BuildDeleteRecordsList tableName=" + tableName, ex);
			}
			CloseDataReader(r);

			LogHelper.LogInfo(String.Format("RESPONSE tableName={0} deleted={1} sinceDate={2} count={3}", tableName, true, sinceDate, records.Count));
			return CreateJsonObject(tableName, "deleted", sinceDate, records);
		}

		private string ProcessGetMessage(IRequest request) {
			string tableName = "";
			string tableKey = "";
			string sinceDate = "";
			string status = "";
			bool currentTime = false;

			foreach (IParameter par in request.Parameters) {
				if (par.Name.Equals("tableName")) {
					tableName = par.Value;
					// A name without '5' gets one inserted at index 2, so "WAItems" becomes
					// "WA5Items". A name shorter than two characters makes Insert throw.
					if (!tableName.Contains("5")) {
						tableName = tableName.Insert(2, "5");
					}
				} else if (par.Name.Equals("tableKey")) {
					tableKey = par.Value;
				} else if (par.Name.Equals("status")) {
					// Either status=currentTime or a bare currentTime parameter selects the time
					// reply.
					currentTime = par.Value.Equals("currentTime");
					status = par.Value;
				} else if (par.Name.Equals("sinceDate")) {
					sinceDate = par.Value.Replace("_", "");
				} else if (par.Name.Equals("currentTime")) {
					currentTime = true;
				}
			}

			if (currentTime) {
				LogHelper.LogInfo("GET currentTime");
				// This reply is a bare timestamp string, not a JSON object.
				return DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss");
			}

			LogHelper.LogInfo("GET tableName=" + tableName + " status=" + status + " sinceDate=" + sinceDate);

			// Any status other than "deleted", including none, returns changed rows.
			if (status.Equals("deleted")) {
				return BuildDeletedRecordsList(tableName, sinceDate);
			} else {
				return BuildChangedRecordsList(tableName, tableKey, sinceDate);
			}
		}

		private void ProcessChangedRecords(String tableName, ICollection records) {
			LogHelper.LogInfo("ProcessChangedRecords for " + tableName);

			string primaryKey = DatabaseUtils.PrimaryKeyForTableName(tableName);
			// The counters are reset before the name check, so a rejected table reports zero added
			// and zero changed.
			recordsAdded = 0;
			recordsChanged = 0;
			if (!IsSafeName(tableName)) { return; }

			// iterate over records
			foreach (IEnumerable record in records) {
				string id = "";
				string update = "";
				string columns = "";
				string values = "";

				// iterate over fields for each record
				foreach (JProperty jprop in record) {
					// get column and its value
					string column = jprop.Name;
					// A column with an unsafe name is dropped from both the update and the insert.
					if (!IsSafeName(column)) { continue; }
					columns += column + ",";
					JToken value = jprop.Value;

					// add quotes for string, leave number unchanged
					JTokenType type = value.Type;
					if (type == JTokenType.Boolean) {
						int flag = ((bool)value.Value<bool>()) ? 1 : 0;
						update += $"{column}={flag},";
						values += $"{flag},";

					} else if (type == JTokenType.Integer) {
						int ival = value.Value<int>();
						update += $"{column}={ival},";
						values += $"{ival},";

					} else {
						if (type != JTokenType.String) {
							LogHelper.LogInfo(String.Format("type={0}", type));
						}
						string sval = value.Value<string>();
						// The primary key is captured as id and goes only into the insert values,
						// so an update never rewrites the key.
						if (column.ToLower() == primaryKey.ToLower()) {
							id = sval;
							values += "'" + Quote(sval) + "',";
						} else if (value.Value<string>() == "NULL") {
							update += column + "=NULL,";
							values += "NULL,";
						} else {
							sval = sval.Replace("'", "''");
							update += column + "='" + sval + "',";
							values += "'" + sval + "',";
						}
					}
				}

				// formulate the query based on whether a row exists
				update = update.TrimEnd(',');
				columns = columns.TrimEnd(',');
				values = values.TrimEnd(',');

				DataTable table;
				// An existing row with this key is updated, and otherwise the record is inserted.
				// A record without a key column is looked up with an empty id.
				table = DatabaseUtils.OpenQueryTable("select " + primaryKey + " from " + tableName + " where " + primaryKey + "='" + Quote(id) + "'");
				if (table.Rows.Count > 0) {
					update = "update " + tableName + " set " + update + " where " + primaryKey + "='" + Quote(id) + "'";
					recordsChanged++;
				} else {
					update = "insert into " + tableName + " (" + columns + ") VALUES (" + values + ")";
					recordsAdded++;
				}

				DatabaseUtils.ExecuteQuery(update);
			}

			// A single refresh notification carrying the table name is posted after all records
			// are applied.
			NotificationManager.Instance.PostNotification(kRefreshManagerWindow, new Notification(this, tableName));
		}

		private void ProcessDeletedRecords(String tableName, ICollection records) {
			LogHelper.LogInfo("ProcessDeletedRecords for " + tableName);

			string primaryKey = DatabaseUtils.PrimaryKeyForTableName(tableName);
			recordsDeleted = 0;
			if (!IsSafeName(tableName)) { return; }

			// iterate over records
			foreach (JToken token in records) {
				string id = token.Value<string>();
				// Each ID deletes its row and is journalled as Deleted, so later GET requests with
				// status=deleted return it. new Guid throws on text that is not a GUID, after the
				// delete has already run.
				DatabaseUtils.ExecuteQuery("delete from " + tableName + " where " + primaryKey + " = '" + Quote(id) + "'");
				DatabaseUtils.PostJournalChanges(tableName, new Guid(id), JournalAction.Deleted);
				recordsDeleted++;
			}
		}

		private string ProcessPostMessage(IRequest request) {
			var requestBody = new StreamReader(request.Body).ReadToEnd();
			// Nested JSON arrays deserialize as JArray, which is why "records" can be cast to
			// ICollection. A missing key throws KeyNotFoundException.
			var jsonObject = JsonConvert.DeserializeObject<Dictionary<string, object>>(requestBody);

			string tableName = (string)jsonObject["tableName"];
			if (!tableName.Contains("5")) {
				tableName = tableName.Insert(2, "5");
			}
			string tableKey = (string)jsonObject["tableKey"];
			string status = (string)jsonObject["status"];
			string sinceDate = (string)jsonObject["sinceDate"];
			ICollection records = (ICollection)jsonObject["records"];

			LogHelper.LogInfo(String.Format($"POST tableName={tableName} tableKey={tableKey} status={status} sinceDate={sinceDate} count={records.Count}"));

			// A status other than "deleted" or "changed" changes nothing but still gets a reply.
			if (status.Equals("deleted")) {
				ProcessDeletedRecords(tableName, records);
			} else if (status.Equals("changed")) {
				ProcessChangedRecords(tableName, records);
			}

			LogHelper.LogInfo("RESPONSE tableName=" + tableName + " status=" + status + " sinceDate=" + sinceDate);
			// Records are passed as null so the reply carries the counters set above.
			return CreateJsonObject(tableName, status, sinceDate, null);
		}

		private void PublishService() {
			try {
				netService = new NetService("", "_wasync._tcp", System.Environment.MachineName, 50000);
				netService.DidPublishService += DidPublishService;
				netService.DidNotPublishService += DidNotPublishService;
				netService.Publish();
			} catch (Exception ex) {
				LogHelper.LogException("PublishService", ex);
				// Leaving netService null lets StopServices skip it through the null-conditional
				// call.
				netService = null;
			}
		}

		private void DidPublishService(NetService service) {
			LogHelper.LogInfo("Bonjour service published...");
		}

		private void DidNotPublishService(NetService service, DNSServiceException ex) {
			LogHelper.LogException("Bonjour service NOT published...", ex);
		}

		// MARK: Properties

		private readonly HttpListener listener;
		private NetService netService;
		/// <summary>
		/// Marshals request handling onto its thread, and must be set by the owner of the instance.
		/// </summary>
		public ISynchronizeInvoke SynchronizingObject;
		/// <summary>
		/// Shared between the Process methods and CreateJsonObject, and valid only for the most
		/// recent POST.
		/// </summary>
		private int recordsAdded;
		private int recordsChanged;
		private int recordsDeleted;
		/// <summary>
		/// The URI of the request in flight, compared against the next request to drop duplicates.
		/// </summary>
		private string lastUri;
	}
}
