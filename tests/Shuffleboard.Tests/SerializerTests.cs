/*
 * Checks ShuffleboardSerializer's protobuf handling: Write serializes a model object to bytes, and
 * Read decodes them either into a new instance or, when into is given, merged into that existing
 * object. The tests cover a full DataTurn round trip, zero and null fields left off the wire,
 * unknown field numbers skipped, repeated fields appended, and a subclass refused.
 */
using System.IO;
using ProtoBuf;
using ShuffleboardDataModel;
using Xunit;

public class SerializerTests
{
    private static byte[] Write(object value)
    {
        var stream = new MemoryStream();
        new ShuffleboardSerializer().Serialize(stream, value);
        return stream.ToArray();
    }

    private static T Read<T>(byte[] bytes, T into = null) where T : class
    {
        // With into null a new T is built; otherwise the fields in the bytes overwrite or append
        // to into's.
        return (T)new ShuffleboardSerializer().Deserialize(new MemoryStream(bytes), into, typeof(T));
    }

    [Fact]
    public void TurnRoundTripsWithPlayersPucksAndSnapshots()
    {
        var turn = new DataTurn("Swept_Tournament");
        turn.GetPlayers()[0].TryUpdate("Ann", "ann");
        turn.GetPlayers()[0].SetPoints(12);
        var puck = new DataPuck("ann", 1.5f, 42.25f, 2, true, new DataColor(0, 0, 1));
        turn.SetCurrentPuckStates(new[] { puck });
        turn.SetSnapshots(new[] { new DataSnapshot(0, new[] { puck }), new DataSnapshot(1500, new[] { puck }) });

        DataTurn back = Read<DataTurn>(Write(turn));

        Assert.Equal("Swept_Tournament", back.GetLaneName());
        Assert.Equal(2, back.GetPlayers().Length);
        Assert.Equal("Ann", back.GetPlayers()[0].GetDisplayname());
        Assert.Equal(12, back.GetPlayers()[0].GetPoints());
        // The roll of 2000 and player 1's red colour were not set by the test, so they come from
        // what the DataTurn constructor fills in.
        Assert.Equal(2000, back.GetPlayers()[0].GetRoll());
        Assert.Equal(1f, back.GetPlayers()[1].GetColor().r);
        Assert.False(back.GetPlayers()[1].PlayerInfoOk());
        DataPuck state = back.GetCurrentPuckStates()[0];
        Assert.Equal(("ann", 1.5f, 42.25f, 2, true), (state.playerId, state.positionX, state.positionY, state.points, state.inGame));
        Assert.Equal(1f, state.GetColor().b);
        // Alpha reads back as 1 even though the colour was built from three values.
        Assert.Equal(1f, state.GetColor().a);
        Assert.Equal(new long[] { 0, 1500 }, new[] { back.GetSnapshots()[0].GetTimeStamp(), back.GetSnapshots()[1].GetTimeStamp() });
        Assert.Equal(42.25f, back.GetSnapshots()[1].GetPucks()[0].positionY);
    }

    [Fact]
    public void ZeroAndNullFieldsAreLeftOutAndReadAsDefaults()
    {
        Assert.Empty(Write(new DataColor()));
        // A float field with a small tag takes 5 bytes on the wire, a tag byte plus fixed 32 bits,
        // so 10 bytes means two fields were written.
        Assert.Equal(10, Write(new DataColor(1, 0, 0)).Length);
        Assert.Empty(Write(new DataPuck(null, 0, 0, 0, false, null)));

        var existing = new DataPuck("ann", 5, 6, 3, true, null);
        // Only positionY 7 is on the wire, so merging into existing keeps its other values and
        // returns that same object.
        DataPuck merged = Read(Write(new DataPuck(null, 0, 7, 0, false, null)), existing);
        Assert.Same(existing, merged);
        Assert.Equal(("ann", 5f, 7f, 3, true), (merged.playerId, merged.positionX, merged.positionY, merged.points, merged.inGame));

        DataPlayer fresh = Read<DataPlayer>(new byte[0]);
        // Empty input gives the constructor's defaults: pid notset and no colour.
        Assert.Equal("notset", fresh.GetPId());
        Assert.Null(fresh.GetColor());
    }

    [Fact]
    public void UnknownFieldsAreSkipped()
    {
        // The unknown fields come before the known ones, so the reader must skip both a varint and
        // a length-prefixed field to reach them.
        byte[] known = Write(new DataPlayer("Ann", "ann", 5, null));
        // field 9 as varint 150, field 10 as a length-prefixed "xy", then the known fields
        var bytes = new byte[] { 0x48, 0x96, 0x01, 0x52, 0x02, (byte)'x', (byte)'y' };
        var stream = new MemoryStream();
        stream.Write(bytes, 0, bytes.Length);
        stream.Write(known, 0, known.Length);

        DataPlayer back = Read<DataPlayer>(stream.ToArray());

        Assert.Equal(("Ann", "ann", 5), (back.displayname, back.pid, back.roll));
    }

    [Fact]
    public void RepeatedFieldsAreAppendedToAnExistingObject()
    {
        var a = new DataPuck("a", 1, 1, 1, true, null);
        var b = new DataPuck("b", 2, 2, 2, true, null);
        var snapshot = new DataSnapshot(5, new[] { a });

        // The null element is dropped and the two pucks are appended after a, giving a, b, a; the
        // timestamp is overwritten with 9.
        Read(Write(new DataSnapshot(9, new[] { b, null, a })), snapshot);

        Assert.Equal(9, snapshot.GetTimeStamp());
        Assert.Equal(new[] { "a", "b", "a" }, System.Array.ConvertAll(snapshot.GetPucks(), p => p.playerId));
        Assert.Same(a, snapshot.GetPucks()[0]);

        var turn = new DataTurn("lane");
        Read(Write(new DataTurn("lane")), turn);
        // Reading a two-player turn into one that already has two players appends them, making
        // four.
        Assert.Equal(4, turn.GetPlayers().Length);
    }

    private class SpecialColor : DataColor
    {
    }

    [Fact]
    public void SubtypeIsRefused()
    {
        var player = new DataPlayer("Ann", "ann", 1, new SpecialColor());
        // Serializing a player whose colour is a DataColor subclass throws
        // InvalidOperationException.
        Assert.Throws<System.InvalidOperationException>(() => Write(player));
    }
}
