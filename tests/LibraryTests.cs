/*
 * Tests library pieces directly: key storage under the persistent data path, the JSON array node,
 * the names of book areas and the services start-up component. Tests in the whole assembly run one
 * at a time, since they share the engine, the scene manager and static fields.
 */
using System;
using System.IO;
using EduUtils.Interface.VirtualRevista.Areas.Internal;
using SimpleJSON;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LibraryTests
{
    [Fact]
    public void AndroidSecondaryStorageKeepsKeys()
    {
        // A fresh key on each run keeps files left by earlier runs from changing the result.
        string key = "key" + Guid.NewGuid().ToString("N");
        Assert.Equal("none", AndroidSecondaryStorage.GetKey(key, "none"));
        Assert.False(AndroidSecondaryStorage.Exists(key));
        // The key is trimmed and its inner space becomes an underscore, so it is stored as key_one
        // and is still found when asked for with a space.
        AndroidSecondaryStorage.SetKey(" " + key + " one ", "value ä");
        Assert.Equal("value ä", AndroidSecondaryStorage.GetKey(key + "_one", "none"));
        Assert.True(AndroidSecondaryStorage.Exists(key + " one"));
        // Stored values are read back as base64, so a file holding other text makes GetKey fall
        // back to the default.
        File.WriteAllText(Path.Combine(Application.persistentDataPath, key + "_one"), "not base64!");
        Assert.Equal("none", AndroidSecondaryStorage.GetKey(key + "_one", "none"));
        // Keys with path characters, blank keys and keys with dots are rejected with
        // FormatException.
        Assert.Throws<FormatException>(() => AndroidSecondaryStorage.SetKey("../up", "x"));
        Assert.Throws<FormatException>(() => AndroidSecondaryStorage.GetKey("   ", "x"));
        Assert.Throws<FormatException>(() => AndroidSecondaryStorage.Exists("a.b"));
    }

    [Fact]
    public void JSONArrayHoldsItsNodes()
    {
        var array = new JSONArray();
        JSONNode first = new JSONArray(), second = new JSONArray();
        // Add ignores the key passed to it and appends the node.
        array.Add("ignored", first);
        // Index 5 is past the end, so second is appended and lands at index 1.
        array[5] = second;
        array["key"] = new JSONArray();
        Assert.Equal(3, array.Count);
        Assert.Same(second, array[1]);
        // Reading a missing index, a negative one or any key gives a lazy creator instead of a
        // stored node.
        Assert.IsType<JSONLazyCreator>(array[3]);
        Assert.IsType<JSONLazyCreator>(array[-1]);
        Assert.IsType<JSONLazyCreator>(array["key"]);
        array[1] = first;
        Assert.Same(first, array[1]);
        Assert.Equal("[ [  ], [  ], [  ] ]", array.ToString());
        Assert.Equal("[ \n   [ \n   ], \n   [ \n   ], \n   [ \n   ]\n]", array.ToString(""));

        var stream = new MemoryStream();
        array.Serialize(new BinaryWriter(stream));
        // The binary form is checked byte for byte.
        Assert.Equal(new byte[] { 1, 3, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0 }, stream.ToArray());

        // Removing index 3 from three nodes returns null and changes nothing.
        Assert.Null(array.Remove(3));
        // first now sits at both index 0 and index 1; this removes index 0.
        Assert.Same(first, array.Remove(0));
        JSONNode stranger = new JSONArray();
        // A node that is not in the array is returned as given, and the count stays 2.
        Assert.Same(stranger, array.Remove(stranger));
        Assert.Equal(2, array.Count);
        Assert.Same(first, array.Remove(first));
        Assert.Single(array.Childs);
    }

    [Fact]
    public void VirtualBookMetadataNamesAreasByPage()
    {
        var generator = new VirtualBookMetadataGenerator();
        // A left area keeps the page and adds one to the index, so page 4 and index 0 give 4_1; a
        // right area also adds one to the page, so 4 and 2 give 5_3.
        Assert.Equal("4_1", generator.Generate(new DrawnArea { Side = DrawnArea.PageSide.Left }, 4, 0));
        Assert.Equal("5_3", generator.Generate(new DrawnArea { Side = DrawnArea.PageSide.Right }, 4, 2));
    }

    [Fact]
    public void UGSInitReportsOnceOnItsFirstFrame()
    {
        int reports = 0;
        // A success adds 1 and a failure adds 100, so the count shows both how often it reported
        // and with which result.
        SceneManager.Register("ugs", () => new GameObject("ugs").AddComponent<UGSInit>().UGSInitComplete += ok => reports += ok ? 1 : 100);
        SceneManager.Restart("ugs");
        Engine.Frame();
        Assert.Equal(1, reports);
        // Running on for longer must not report again.
        Engine.Run(1);
        Assert.Equal(1, reports);
    }
}
