using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace WelneRel.Core.Models
{
	/// <summary>
	/// Request body that writes the object as UTF-8 JSON straight into the request stream.
	/// </summary>
	public class JsonContent : HttpContent
	{
		private readonly JsonSerializer _serializer;
		private readonly object _value;

		public JsonContent(JsonSerializer serializer, object value)
		{
			_serializer = serializer;
			_value = value;
			Headers.ContentType = new MediaTypeHeaderValue("application/json") { CharSet = "utf-8" };
		}

		protected override Task SerializeToStreamAsync(Stream stream, TransportContext context)
		{
			// The writer emits no byte order mark and leaves the stream open, so disposing it does
			// not close the request stream.
			using (var writer = new StreamWriter(stream, new UTF8Encoding(false), 4096, true))
			using (var jsonWriter = new JsonTextWriter(writer))
			{
				_serializer.Serialize(jsonWriter, _value);
			}
			return Task.FromResult(true);
		}

		protected override bool TryComputeLength(out long length)
		{
			// The length is unknown until the body is written, so no Content-Length value is
			// computed here.
			length = -1;
			return false;
		}
	}
}
