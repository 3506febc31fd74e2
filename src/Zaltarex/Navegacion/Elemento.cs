/*
 * Keeps the menu's elements in a static cache. CargarCache loads it from disk once,
 * ActualizarElementos asks the API for changes since NoVersionGlobal and merges and saves them,
 * and ObtenerElementos filters by parent. Both constructors raise NoVersionGlobal to the highest
 * version seen, so the next request names the newest version held. Remote images are saved as
 * numbered files. CargarCache must run before an update, because merging works on Elementos.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.IsolatedStorage;
using System.Json;
using System.Linq;
using System.Net;

namespace Zaltarex.Navegacion
{
	public class Elemento
	{
		/// <summary>
		/// Next candidate number for a downloaded image file. It only grows while the process runs.
		/// </summary>
		private static int _lastIdImgCache = 1;
		public static CacheElementos Elementos;
		public static decimal NoVersionGlobal;
		/// <summary>
		/// Maps a remote image URL to its local path and is checked before downloading.
		/// </summary>
		private static Dictionary<string, string> _cacheImagenes;
		private static bool _cacheCargado;
		public static bool ElementosCargados;
		public int Id { get; set; } // Identificador único del elemento
		public int Padre { get; set; }
		public string Nombre { get; set; }
		public string Descripcion { get; set; }
		public int Modulo { get; set; }
		public string Clave { get; set; }
		public string ImagenRemota { get; set; }
		public string ImagenLocal { get; set; }
		public List<Campo> Campos { get; set; }
		public decimal NoVersion;
		public TamañoElementos Tamaño { get; set; }

		/// <summary>
		/// ObtenerJsonValue does not write this, so elements rebuilt from JSON have it false.
		/// </summary>
		public bool Permitido;

		public Elemento(Zaltarex.JSon.Registro registro, IEnumerable<Campo> listaCampos)
		{
			Id = registro["Id"].ToInt32();
			Padre = registro["Padre"].ToInt32();
			NoVersion = registro["NoVersion"].ToDecimal();
			Clave = registro["Clave"];
			ImagenRemota = registro["ImagenRuta"];
			Nombre = registro["Nombre"];
			Descripcion = registro["Descripcion"];
			Permitido = registro["Permitido"].ToBoolean();
			Modulo = registro["Modulo"].ToInt32();
			// Needs _cacheImagenes created first, as ActualizarElementos does. A failed download
			// leaves ImagenLocal as an empty path.
			ImagenLocal = _cacheImagenes.ContainsKey(ImagenRemota) ? _cacheImagenes[ImagenRemota] : CargarImagen(ImagenRemota);
			Tamaño = (TamañoElementos)Convert.ToInt32(registro["Tamaño"]);
			// Keeps only the fields whose Elemento equals this Id, so fields must be parsed before
			// elements.
			Campos = listaCampos.Where(c => c.Elemento == Id).ToList();
			IncrementarNoVersion();
		}

		public Elemento(JsonValue js)
		{
			Id = (int)js["Id"];
			Padre = (int)js["Padre"];
			Clave = (string)js["Clave"];
			ImagenRemota = (string)js["ImagenRemota"];
			ImagenLocal = (string)js["ImagenLocal"];
			NoVersion = (decimal)js["NoVersion"];
			Nombre = (string)js["Nombre"];
			Descripcion = (string)js["Descripcion"];
			Modulo = (int)js["Modulo"];
			Tamaño = (TamañoElementos)(int)js["Tamaño"];
			var campos = (JsonArray)js["Campos"];
			Campos = campos.Select(item => new Campo(item)).ToList();
			IncrementarNoVersion();
		}

		private void IncrementarNoVersion()
		{
			// For example, loading versions 3, 7 and 5 leaves NoVersionGlobal at 7.
			if (NoVersion > NoVersionGlobal) NoVersionGlobal = NoVersion;
		}

		internal JsonValue ObtenerJsonValue()
		{
			var cs = new JsonArray(Campos.Select(c => c.ObtenerJsonValue()));
			return new JsonObject(
				new KeyValuePair<string, JsonValue>("Id", Id),
				new KeyValuePair<string, JsonValue>("Padre", Padre),
				new KeyValuePair<string, JsonValue>("Clave", Clave),
				new KeyValuePair<string, JsonValue>("ImagenRemota", ImagenRemota),
				new KeyValuePair<string, JsonValue>("ImagenLocal", ImagenLocal),
				new KeyValuePair<string, JsonValue>("NoVersion", NoVersion),
				new KeyValuePair<string, JsonValue>("Nombre", Nombre),
				new KeyValuePair<string, JsonValue>("Descripcion", Descripcion),
				new KeyValuePair<string, JsonValue>("Modulo", Modulo),
				new KeyValuePair<string, JsonValue>("Tamaño", (int)Tamaño),
				new KeyValuePair<string, JsonValue>("Campos", cs));
		}

		private static void CargarCacheImagenes()
		{
			_cacheImagenes = new Dictionary<string, string>();
		}

		private static string CargarImagen(string url)
		{
			string fileLocal = "";
			try
			{
				var request = (HttpWebRequest)WebRequest.Create(url);
				// Allows five seconds to get a response and twenty for reading the body.
				request.Timeout = 5000;
				request.ReadWriteTimeout = 20000;
				using var response = (HttpWebResponse)request.GetResponse();
				if (!Directory.Exists(Api.RutaCache))
				{
					Directory.CreateDirectory(Api.RutaCache);
				}
				var directory = Path.Combine(Api.RutaCache, "CacheImagenes");
				if (!Directory.Exists(directory))
				{
					Directory.CreateDirectory(directory);
				}
				// The extension is whatever follows the last dot; a path ending in icon.png gives
				// png.
				var format = url.Split('.').Last();
				// Skips any number already used with any extension. With 1.png and 2.jpg present,
				// the image is saved as 3 with its extension and the counter moves to 4.
				while (Directory.GetFiles(directory, _lastIdImgCache.ToString(CultureInfo.InvariantCulture) + ".*").Length > 0)
					_lastIdImgCache++;
				fileLocal = Path.Combine(directory, _lastIdImgCache++.ToString(CultureInfo.InvariantCulture) + "." + format);
				using var fso = File.Create(fileLocal);
				using var s = response.GetResponseStream();
				s.CopyTo(fso);
			}
			catch (Exception e)
			{
				Console.WriteLine("Error al cargar la imagen\n" + e);
				// Any network or disk failure yields an empty path instead of an exception.
				fileLocal = "";
			}
			return fileLocal;
		}

		public static void CargarCache()
		{
			if (_cacheCargado)
				return;

			Elementos = CacheElementos.Cargar(Api.RutaCache);

			_cacheCargado = true;
		}

		public static void ActualizarElementos()
		{
			// Once a run completes, the update is not repeated. An exception leaves the flag
			// false, so the next call retries.
			if (ElementosCargados)
				return;
			try
			{
				var nuevos = new List<Elemento>();
				var nuevosCampos = new List<Campo>();
				bool nuevaVersion = false;
				Zaltarex.JSon.Respuesta res = Api.ObtenerElementosMenu(Elemento.NoVersionGlobal).Ejecutar();
				if (res != null && res.Exitoso)
				{
					if (_cacheImagenes == null)
						CargarCacheImagenes();
					// Result set 0 carries the ActualizarTodo flag, set 1 the fields and set 2 the
					// elements. Fields come before elements because each element filters the
					// parsed fields.
					if (res.Resultados.Count >= 1 && res.Resultados[0].Count >= 1)
					{
						nuevaVersion = Convert.ToBoolean(res.Resultados[0][0]["ActualizarTodo"]);
					}
					if (res.Resultados.Count >= 2)
					{
						var registros = res.Resultados[1];
						nuevosCampos.AddRange(registros.Select(reg => new Campo(reg)));
					}
					if (res.Resultados.Count >= 3)
					{
						var registros = res.Resultados[2];
						nuevos.AddRange(registros.Select(reg => new Elemento(reg, nuevosCampos)));
					}
				}
				if (nuevos.Count > 0)
				{
					if (nuevaVersion)
					{
						// A full update discards the cache and keeps only permitted elements.
						Elementos.Clear();
						Elementos.AddRange(nuevos.Where(c => c.Permitido));
					}
					else
					{
						// Otherwise every cached element sharing an Id with a returned one is
						// dropped, then the permitted ones are added, so a returned element with
						// Permitido false is removed. For example, cache 1, 2 and response 2
						// (permitted), 3 (not) gives 1 and the new 2.
						var removibles = new List<Elemento>();
						nuevos.ForEach(item => removibles.AddRange(Elementos.Where(c => c.Id == item.Id)));
						removibles.ForEach(item => Elementos.Remove(item));
						Elementos.AddRange(nuevos.Where(c => c.Permitido));
					}
					// Saved only when the response brought elements.
					Elementos.Guardar(Api.RutaCache);
				}
				// Set even when the request failed or returned nothing.
				ElementosCargados = true;
			}
			catch(Exception err)
			{
				Console.WriteLine(err);
			}
		}

		public static List<Elemento> ObtenerElementos(int idPadre)
		{
			ActualizarElementos();
			if (Elementos != null)
			{
				// Returns a new list, so the caller can change it without touching the cache.
				return new List<Elemento>(Elementos.Where(e => e.Padre == idPadre));
			}
			return new List<Elemento>();
		}

		public static List<Elemento> ObtenerElementos()
		{
			// Asks for an update only when the cache is missing, unlike the overload above, which
			// always calls ActualizarElementos.
			if (Elementos == null)
				ActualizarElementos();
			if (Elementos != null)
				return Elementos;
			return new List<Elemento>();
		}

	}
}
