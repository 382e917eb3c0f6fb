/// <summary>
/// Serializes and deserializes five shuffleboard data types (colors, players, pucks, snapshots and
/// turns) in the protocol-buffer wire format through the protobuf-net TypeModel API, with a
/// hand-written Write/Read pair for each type. The base TypeModel asks GetKeyImpl for a type's
/// position in knownTypes, then passes that key to Serialize or Deserialize, which cast the value
/// and call the matching overload. Writers emit a field only when its value differs from the type's
/// default or null, and nest child objects as length-prefixed sub-items by recursing into the
/// child's Write. Readers loop over field headers, create the target lazily or merge into a
/// passed-in instance, and append repeated fields to any array already present. The order of
/// knownTypes and the case numbers in both dispatch switches must stay in step.
/// </summary>
public sealed class ShuffleboardSerializer : global::ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Each channel goes out as a 4-byte Fixed32 value under field numbers 1 to 4, and only when it
    /// is non-zero. For example, r=1, g=0, b=0, a=1 produces fields 1 and 4 only, and an all-zero
    /// color produces an empty payload. Because negative zero compares equal to zero it is omitted
    /// too, while NaN compares unequal and is written.
    /// </summary>
    private static void Write(global::ShuffleboardDataModel.DataColor obj, global::ProtoBuf.ProtoWriter writer)
    {
        // The comparison is on the exact runtime type, so any instance of a derived class is
        // rejected through ThrowUnexpectedSubtype before anything is written.
        if (obj.GetType() != typeof(global::ShuffleboardDataModel.DataColor)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::ShuffleboardDataModel.DataColor), obj.GetType());
        float r = obj.r;
        if (r != default(float))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Fixed32, writer);
            global::ProtoBuf.ProtoWriter.WriteSingle(r, writer);
        }
        float g = obj.g;
        if (g != default(float))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Fixed32, writer);
            global::ProtoBuf.ProtoWriter.WriteSingle(g, writer);
        }
        float b = obj.b;
        if (b != default(float))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed32, writer);
            global::ProtoBuf.ProtoWriter.WriteSingle(b, writer);
        }
        float a = obj.a;
        if (a != default(float))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Fixed32, writer);
            global::ProtoBuf.ProtoWriter.WriteSingle(a, writer);
        }
    }
    /// <summary>
    /// Reads fields until ReadFieldHeader returns 0, which marks the end of the current message or
    /// sub-item. When obj is passed in, the incoming fields overwrite it and any channel absent
    /// from the stream keeps its existing value. When obj is null, a new instance is created on the
    /// first field.
    /// </summary>
    private static global::ShuffleboardDataModel.DataColor Read(global::ShuffleboardDataModel.DataColor obj, global::ProtoBuf.ProtoReader reader)
    {
        int fieldNumber; while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
        {
            case 1:
                // The new instance is registered with the reader through NoteObject as soon as it
                // is created, before any field value is stored into it.
                if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ShuffleboardDataModel.DataColor(), reader);
                obj.r = reader.ReadSingle();
                break;
            case 2:
                if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ShuffleboardDataModel.DataColor(), reader);
                obj.g = reader.ReadSingle();
                break;
            case 3:
                if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ShuffleboardDataModel.DataColor(), reader);
                obj.b = reader.ReadSingle();
                break;
            case 4:
                if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ShuffleboardDataModel.DataColor(), reader);
                obj.a = reader.ReadSingle();
                break;
            // Unknown field numbers still force creation of the object, and SkipField consumes the
            // field's payload according to its wire type, so the next header read starts at the
            // right byte.
            default:
                if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ShuffleboardDataModel.DataColor(), reader);
                reader.SkipField();
                break;
        }
        // When the message has no fields at all, this still yields a fresh instance, so a caller
        // never gets null back from this overload.
        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ShuffleboardDataModel.DataColor(), reader);
        return obj;
    }
    /// <summary>
    /// The string fields are skipped only when null, so an empty string is still written as a
    /// zero-length field. The integers are skipped when zero and are written as varints, which
    /// encode a negative int32 in ten bytes. The color is nested under field 5.
    /// </summary>
    private static void Write(global::ShuffleboardDataModel.DataPlayer obj, global::ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(global::ShuffleboardDataModel.DataPlayer)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::ShuffleboardDataModel.DataPlayer), obj.GetType());
        string displayname = obj.displayname;
        if (displayname != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(displayname, writer);
        }
        string pid = obj.pid;
        if (pid != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(pid, writer);
        }
        int roll = obj.roll;
        if (roll != default(int))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(roll, writer);
        }
        int points = obj.points;
        if (points != default(int))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(points, writer);
        }
        global::ShuffleboardDataModel.DataColor c = obj.c;
        if (c != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer);
            // StartSubItem and EndSubItem must be paired around the nested Write so that the
            // writer can emit the sub-item's length prefix. The call to Write resolves to the
            // DataColor overload.
            var token = global::ProtoBuf.ProtoWriter.StartSubItem(c, writer);
            Write(c, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
    }
    /// <summary>
    /// Player fields are merged into obj when it is given. Otherwise a new player is created on the
    /// first field read.
    /// </summary>
    private static global::ShuffleboardDataModel.DataPlayer Read(global::ShuffleboardDataModel.DataPlayer obj, global::ProtoBuf.ProtoReader reader)
    {
        int fieldNumber; while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
        {
            case 1:
                if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ShuffleboardDataModel.DataPlayer(), reader);
                var displayname = reader.ReadString();
                // A null result leaves the existing name untouched instead of clearing it.
                if (displayname != null) obj.displayname = displayname;
                break;
            case 2:
                if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ShuffleboardDataModel.DataPlayer(), reader);
                var pid = reader.ReadString();
                if (pid != null) obj.pid = pid;
                break;
            case 3:
                if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ShuffleboardDataModel.DataPlayer(), reader);
                obj.roll = reader.ReadInt32();
                break;
            case 4:
                if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ShuffleboardDataModel.DataPlayer(), reader);
                obj.points = reader.ReadInt32();
                break;
            case 5:
                if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ShuffleboardDataModel.DataPlayer(), reader);
                // The existing color is handed to the color reader so that incoming channels merge
                // into it. For example, an existing color with r=1 that receives a sub-item
                // holding only g=0.5 ends up with r=1 and g=0.5.
                global::ShuffleboardDataModel.DataColor c = obj.c;
                var token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                c = Read(c, reader);
                global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                // The color reader always returns an instance, so in practice this assignment
                // always runs, replacing a null color with the new one.
                if (c != null) obj.c = c;
                break;
            default:
                if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ShuffleboardDataModel.DataPlayer(), reader);
                reader.SkipField();
                break;
        }
        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ShuffleboardDataModel.DataPlayer(), reader);
        return obj;
    }
    /// <summary>
    /// A false inGame value, zero positions and zero points are all omitted. A puck with none of
    /// these set and a null playerId and color therefore writes an empty sub-item.
    /// </summary>
    private static void Write(global::ShuffleboardDataModel.DataPuck obj, global::ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(global::ShuffleboardDataModel.DataPuck)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::ShuffleboardDataModel.DataPuck), obj.GetType());
        string playerId = obj.playerId;
        if (playerId != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(playerId, writer);
        }
        float positionX = obj.positionX;
        if (positionX != default(float))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Fixed32, writer);
            global::ProtoBuf.ProtoWriter.WriteSingle(positionX, writer);
        }
        float positionY = obj.positionY;
        if (positionY != default(float))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Fixed32, writer);
            global::ProtoBuf.ProtoWriter.WriteSingle(positionY, writer);
        }
        int points = obj.points;
        if (points != default(int))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt32(points, writer);
        }
        bool inGame = obj.inGame;
        if (inGame != default(bool))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteBoolean(inGame, writer);
        }
        global::ShuffleboardDataModel.DataColor color = obj.color;
        if (color != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, writer);
            var token = global::ProtoBuf.ProtoWriter.StartSubItem(color, writer);
            Write(color, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
    }
    /// <summary>
    /// This follows the same merge-or-create pattern as the other readers, with the puck's color
    /// nested as a sub-item under field 6.
    /// </summary>
    private static global::ShuffleboardDataModel.DataPuck Read(global::ShuffleboardDataModel.DataPuck obj, global::ProtoBuf.ProtoReader reader)
    {
        int fieldNumber; while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
        {
            case 1:
                if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ShuffleboardDataModel.DataPuck(), reader);
                var playerId = reader.ReadString();
                if (playerId != null) obj.playerId = playerId;
                break;
            case 2:
                if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ShuffleboardDataModel.DataPuck(), reader);
                obj.positionX = reader.ReadSingle();
                break;
            case 3:
                if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ShuffleboardDataModel.DataPuck(), reader);
                obj.positionY = reader.ReadSingle();
                break;
            case 4:
                if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ShuffleboardDataModel.DataPuck(), reader);
                obj.points = reader.ReadInt32();
                break;
            case 5:
                if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ShuffleboardDataModel.DataPuck(), reader);
                obj.inGame = reader.ReadBoolean();
                break;
            case 6:
                if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ShuffleboardDataModel.DataPuck(), reader);
                // As with the player's color, the nested color is merged into the puck's existing
                // color rather than replacing it outright.
                global::ShuffleboardDataModel.DataColor color = obj.color;
                var token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                color = Read(color, reader);
                global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                if (color != null) obj.color = color;
                break;
            default:
                if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ShuffleboardDataModel.DataPuck(), reader);
                reader.SkipField();
                break;
        }
        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ShuffleboardDataModel.DataPuck(), reader);
        return obj;
    }
    /// <summary>
    /// The timestamp is written as a varint int64. Each puck becomes its own field-2 record rather
    /// than part of a packed block.
    /// </summary>
    private static void Write(global::ShuffleboardDataModel.DataSnapshot obj, global::ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(global::ShuffleboardDataModel.DataSnapshot)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::ShuffleboardDataModel.DataSnapshot), obj.GetType());
        long timeStamp = obj.timeStamp;
        if (timeStamp != default(long))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
            global::ProtoBuf.ProtoWriter.WriteInt64(timeStamp, writer);
        }
        global::ShuffleboardDataModel.DataPuck[] pucks = obj.pucks;
        if (pucks != null) for (int i = 0; i < pucks.Length; i++)
        {
            global::ShuffleboardDataModel.DataPuck x = pucks[i];
            // Null array slots are dropped, so reading back [p0, null, p2] yields an array of
            // length 2 in which p2 moves to index 1.
            if (x == null) continue;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
            var token = global::ProtoBuf.ProtoWriter.StartSubItem(x, writer);
            Write(x, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
    }
    /// <summary>
    /// Snapshots are read field by field, like the other types, and repeated puck records are
    /// collected and appended to the existing array.
    /// </summary>
    private static global::ShuffleboardDataModel.DataSnapshot Read(global::ShuffleboardDataModel.DataSnapshot obj, global::ProtoBuf.ProtoReader reader)
    {
        int fieldNumber; while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
        {
            case 1:
                if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ShuffleboardDataModel.DataSnapshot(), reader);
                obj.timeStamp = reader.ReadInt64();
                break;
            case 2:
                if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ShuffleboardDataModel.DataSnapshot(), reader);
                global::ShuffleboardDataModel.DataPuck[] oldPucks = obj.pucks;
                var newPucks = new global::System.Collections.Generic.List<global::ShuffleboardDataModel.DataPuck>();
                // The outer loop has already consumed the first field-2 header, so this is a
                // do-while that reads one puck before checking for more. TryReadFieldHeader
                // consumes the next header only when it is also field 2, and otherwise leaves it
                // for the outer loop.
                int repeatedField = reader.FieldNumber;
                do
                {
                    var token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    // Each element is read with a null target, so new pucks are always fresh
                    // instances and are never merged into existing array elements.
                    global::ShuffleboardDataModel.DataPuck puck = Read((global::ShuffleboardDataModel.DataPuck)null, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    newPucks.Add(puck);
                } while (reader.TryReadFieldHeader(repeatedField));
                // New pucks are appended after any existing ones instead of replacing them. For
                // example, an existing array of 3 plus 2 incoming records gives a new array of 5.
                // A second run of field 2 later in the same message appends again.
                int oldCount = oldPucks == null ? 0 : oldPucks.Length;
                var pucks = new global::ShuffleboardDataModel.DataPuck[oldCount + newPucks.Count];
                if (oldCount != 0) oldPucks.CopyTo(pucks, 0);
                newPucks.CopyTo(pucks, oldCount);
                obj.pucks = pucks;
                break;
            default:
                if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ShuffleboardDataModel.DataSnapshot(), reader);
                reader.SkipField();
                break;
        }
        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ShuffleboardDataModel.DataSnapshot(), reader);
        return obj;
    }
    /// <summary>
    /// Fields are written in the order 1 to 6. The two colors are single sub-items, while pucks,
    /// snapshots and players are repeated fields that produce one record per non-null element.
    /// </summary>
    private static void Write(global::ShuffleboardDataModel.DataTurn obj, global::ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(global::ShuffleboardDataModel.DataTurn)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::ShuffleboardDataModel.DataTurn), obj.GetType());
        global::ShuffleboardDataModel.DataColor c1 = obj.c1;
        if (c1 != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
            var token = global::ProtoBuf.ProtoWriter.StartSubItem(c1, writer);
            Write(c1, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        global::ShuffleboardDataModel.DataColor c2 = obj.c2;
        if (c2 != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
            var token = global::ProtoBuf.ProtoWriter.StartSubItem(c2, writer);
            Write(c2, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        global::ShuffleboardDataModel.DataPuck[] currentPuckStates = obj.currentPuckStates;
        if (currentPuckStates != null) for (int i = 0; i < currentPuckStates.Length; i++)
        {
            global::ShuffleboardDataModel.DataPuck x = currentPuckStates[i];
            if (x == null) continue;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, writer);
            var token = global::ProtoBuf.ProtoWriter.StartSubItem(x, writer);
            Write(x, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        global::ShuffleboardDataModel.DataSnapshot[] snapshots = obj.snapshots;
        if (snapshots != null) for (int i = 0; i < snapshots.Length; i++)
        {
            global::ShuffleboardDataModel.DataSnapshot x = snapshots[i];
            if (x == null) continue;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
            var token = global::ProtoBuf.ProtoWriter.StartSubItem(x, writer);
            Write(x, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
        string laneName = obj.laneName;
        if (laneName != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(laneName, writer);
        }
        global::ShuffleboardDataModel.DataPlayer[] players = obj.players;
        if (players != null) for (int i = 0; i < players.Length; i++)
        {
            global::ShuffleboardDataModel.DataPlayer x = players[i];
            if (x == null) continue;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, writer);
            var token = global::ProtoBuf.ProtoWriter.StartSubItem(x, writer);
            Write(x, writer);
            global::ProtoBuf.ProtoWriter.EndSubItem(token, writer);
        }
    }
    /// <summary>
    /// Case sections in a C# switch share one scope, so token, repeatedField and oldCount are
    /// declared in cases 1 and 3 and then only reassigned in the later cases. Removing or moving
    /// those declaring cases would stop the later cases from compiling.
    /// </summary>
    private static global::ShuffleboardDataModel.DataTurn Read(global::ShuffleboardDataModel.DataTurn obj, global::ProtoBuf.ProtoReader reader)
    {
        int fieldNumber; while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
        {
            case 1:
                if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ShuffleboardDataModel.DataTurn(), reader);
                global::ShuffleboardDataModel.DataColor c1 = obj.c1;
                var token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                // The incoming c1 merges into the turn's current c1, and c2 in the next case does
                // the same. Because the color reader never returns null, the null checks that
                // follow always pass.
                c1 = Read(c1, reader);
                global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                if (c1 != null) obj.c1 = c1;
                break;
            case 2:
                if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ShuffleboardDataModel.DataTurn(), reader);
                global::ShuffleboardDataModel.DataColor c2 = obj.c2;
                token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                c2 = Read(c2, reader);
                global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                if (c2 != null) obj.c2 = c2;
                break;
            case 3:
                if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ShuffleboardDataModel.DataTurn(), reader);
                global::ShuffleboardDataModel.DataPuck[] oldStates = obj.currentPuckStates;
                var newStates = new global::System.Collections.Generic.List<global::ShuffleboardDataModel.DataPuck>();
                // Pucks are read the same way as in a snapshot. Each contiguous run of field-3
                // records is read into fresh pucks and appended after the existing
                // currentPuckStates.
                int repeatedField = reader.FieldNumber;
                do
                {
                    token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    global::ShuffleboardDataModel.DataPuck puck = Read((global::ShuffleboardDataModel.DataPuck)null, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    newStates.Add(puck);
                } while (reader.TryReadFieldHeader(repeatedField));
                int oldCount = oldStates == null ? 0 : oldStates.Length;
                var states = new global::ShuffleboardDataModel.DataPuck[oldCount + newStates.Count];
                if (oldCount != 0) oldStates.CopyTo(states, 0);
                newStates.CopyTo(states, oldCount);
                obj.currentPuckStates = states;
                break;
            case 4:
                if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ShuffleboardDataModel.DataTurn(), reader);
                // Each snapshot is read in full, including its own nested puck records, inside its
                // sub-item before the next field-4 header is tried. Existing snapshots are kept,
                // and the new ones are appended after them.
                global::ShuffleboardDataModel.DataSnapshot[] oldSnapshots = obj.snapshots;
                var newSnapshots = new global::System.Collections.Generic.List<global::ShuffleboardDataModel.DataSnapshot>();
                repeatedField = reader.FieldNumber;
                do
                {
                    token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    global::ShuffleboardDataModel.DataSnapshot snapshot = Read((global::ShuffleboardDataModel.DataSnapshot)null, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    newSnapshots.Add(snapshot);
                } while (reader.TryReadFieldHeader(repeatedField));
                oldCount = oldSnapshots == null ? 0 : oldSnapshots.Length;
                var snapshots = new global::ShuffleboardDataModel.DataSnapshot[oldCount + newSnapshots.Count];
                if (oldCount != 0) oldSnapshots.CopyTo(snapshots, 0);
                newSnapshots.CopyTo(snapshots, oldCount);
                obj.snapshots = snapshots;
                break;
            case 5:
                if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ShuffleboardDataModel.DataTurn(), reader);
                // A null laneName from the reader leaves the current lane name in place.
                var laneName = reader.ReadString();
                if (laneName != null) obj.laneName = laneName;
                break;
            case 6:
                if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ShuffleboardDataModel.DataTurn(), reader);
                // Players are appended in the same way. For example, a turn that already holds 2
                // players and reads 2 more ends with 4, so reading into a reused object
                // accumulates entries across calls.
                global::ShuffleboardDataModel.DataPlayer[] oldPlayers = obj.players;
                var newPlayers = new global::System.Collections.Generic.List<global::ShuffleboardDataModel.DataPlayer>();
                repeatedField = reader.FieldNumber;
                do
                {
                    token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    global::ShuffleboardDataModel.DataPlayer player = Read((global::ShuffleboardDataModel.DataPlayer)null, reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                    newPlayers.Add(player);
                } while (reader.TryReadFieldHeader(repeatedField));
                oldCount = oldPlayers == null ? 0 : oldPlayers.Length;
                var players = new global::ShuffleboardDataModel.DataPlayer[oldCount + newPlayers.Count];
                if (oldCount != 0) oldPlayers.CopyTo(players, 0);
                newPlayers.CopyTo(players, oldCount);
                obj.players = players;
                break;
            default:
                if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ShuffleboardDataModel.DataTurn(), reader);
                reader.SkipField();
                break;
        }
        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::ShuffleboardDataModel.DataTurn(), reader);
        return obj;
    }
    /// <summary>
    /// A type's index in this array is its key for Serialize and Deserialize, from 0 for DataColor
    /// to 4 for DataTurn. A new type must be appended here and given a matching case in both
    /// switches.
    /// </summary>
    private static readonly global::System.Type[] knownTypes = new global::System.Type[]
    {
        typeof(global::ShuffleboardDataModel.DataColor),
        typeof(global::ShuffleboardDataModel.DataPlayer),
        typeof(global::ShuffleboardDataModel.DataPuck),
        typeof(global::ShuffleboardDataModel.DataSnapshot),
        typeof(global::ShuffleboardDataModel.DataTurn)
    };
    /// <summary>
    /// Array.IndexOf compares Type objects for equality, so only these exact five types get a key
    /// from 0 to 4. Any other type, including a subclass of one of them, gets -1.
    /// </summary>
    protected override int GetKeyImpl(global::System.Type type)
    {
        return global::System.Array.IndexOf(knownTypes, type);
    }
    /// <summary>
    /// The key selects the overload and the cast. A key outside 0 to 4 matches no case, so nothing
    /// is written.
    /// </summary>
    protected override void Serialize(int key, object value, global::ProtoBuf.ProtoWriter writer)
    {
        switch (key)
        {
            case 0: Write((global::ShuffleboardDataModel.DataColor)value, writer); break;
            case 1: Write((global::ShuffleboardDataModel.DataPlayer)value, writer); break;
            case 2: Write((global::ShuffleboardDataModel.DataPuck)value, writer); break;
            case 3: Write((global::ShuffleboardDataModel.DataSnapshot)value, writer); break;
            case 4: Write((global::ShuffleboardDataModel.DataTurn)value, writer); break;
        }
    }
    /// <summary>
    /// value is either null, in which case the Read overload creates a new object, or an existing
    /// instance of the keyed type to merge into. A value of the wrong type makes the cast throw
    /// InvalidCastException, and an unrecognised key returns null.
    /// </summary>
    protected override object Deserialize(int key, object value, global::ProtoBuf.ProtoReader reader)
    {
        switch (key)
        {
            case 0: return Read((global::ShuffleboardDataModel.DataColor)value, reader);
            case 1: return Read((global::ShuffleboardDataModel.DataPlayer)value, reader);
            case 2: return Read((global::ShuffleboardDataModel.DataPuck)value, reader);
            case 3: return Read((global::ShuffleboardDataModel.DataSnapshot)value, reader);
            case 4: return Read((global::ShuffleboardDataModel.DataTurn)value, reader);
            default: return null;
        }
    }
}
