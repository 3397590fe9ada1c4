// Stand-in for the host's scripting core: conversions between .NET values and script values,
// done through ClearScript in the engine that runs the calling script.
using System.Collections;
using Microsoft.ClearScript;
using Microsoft.ClearScript.JavaScript;

namespace Calvalor.Scripting.SDKCore.Extensions {
  public static class ScriptConversionExtensions {
    /// <summary>
    /// A JavaScript Date of the same instant, made in the calling script's engine.
    /// </summary>
    public static object ToJsDate(this DateTime dateTime) {
      var milliseconds = (dateTime.ToUniversalTime() - DateTime.UnixEpoch).TotalMilliseconds;
      return ((ScriptObject)ScriptEngine.Current.Global.GetProperty("Date")).Invoke(true, milliseconds);
    }

    /// <summary>
    /// A JavaScript array of the elements, made in the given engine or else in the calling script's.
    /// </summary>
    public static object ConvertToJsArray<T>(this T[] array, ScriptEngine engine = null) {
      engine ??= ScriptEngine.Current;
      return ((ScriptObject)engine.Global.GetProperty("Array")).InvokeMethod("of", array.Cast<object>().ToArray());
    }

    /// <summary>
    /// The elements of a list, such as a script array handed to the host, as a typed array.
    /// </summary>
    public static T[] ToArray<T>(this IList list) {
      return list.Cast<T>().ToArray();
    }

    /// <summary>
    /// Throws the exception again as a script engine error, so the script receives its message.
    /// </summary>
    public static void ThrowAsScriptEngineException(this Exception exception) {
      throw new ScriptEngineException(exception.Message, exception);
    }

    /// <summary>
    /// Writes the bytes of a script typed array to the stream.
    /// </summary>
    public static void CopyToStream(this ITypedArray<byte> typedArray, Stream stream) {
      stream.Write(typedArray.ToArray());
    }

    /// <summary>
    /// Reads the stream to its end, in blocks of bufferSize bytes, into a new script Uint8Array.
    /// </summary>
    public static async Task<ITypedArray<byte>> ToTypedArrayAsync(this Stream stream, int bufferSize) {
      // The calling script's engine is only current until the first await.
      var engine = ScriptEngine.Current;
      using var content = new MemoryStream();
      await stream.CopyToAsync(content, bufferSize);
      var bytes = content.ToArray();
      var typedArray = (ITypedArray<byte>)((ScriptObject)engine.Global.GetProperty("Uint8Array")).Invoke(true, bytes.Length);
      typedArray.Write(bytes, 0, (ulong)bytes.Length, 0);
      return typedArray;
    }
  }
}
