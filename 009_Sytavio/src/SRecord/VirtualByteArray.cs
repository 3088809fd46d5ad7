/*
 * A byte array of a fixed virtual length that stores only the frames holding data; every position
 * that no frame covers reads as a per-array default value. Frames whose bytes all equal the
 * default are never stored, and writes into gaps add one-byte frames. Compact rebuilds the frame
 * list by joining touching frames and then cutting out long runs of the default value. The copy,
 * count and comparison methods work by walking frames and the gaps between them rather than every
 * index. Push grows the array at its end, and Push with only a size also records a reserved range
 * that IsAddressInHoleRange can later query.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Sytavio.SRecord
{
    public class VirtualByteArray : IEquatable<VirtualByteArray>, IEnumerable<byte>
    {
        /// <summary>
        /// Test applied by Count to each byte.
        /// </summary>
        public delegate bool BytePredicate(byte b);

        /// <summary>
        /// A range of indexes; most methods treat LastIndex as inclusive, but ranges recorded by
        /// Push(uint) use it as one past the end.
        /// </summary>
        private class Hole
        {
            public Hole(uint firstIndex, uint lastIndex)
            {
                FirstIndex = firstIndex;
                LastIndex = lastIndex;
            }

            public uint FirstIndex { get; set; }
            public uint LastIndex { get; set; }
        }

        /// <summary>
        /// Only Push(uint) adds to this list, and only IsAddressInHoleRange reads it; the copy
        /// constructor starts it empty again.
        /// </summary>
        private List<Hole> _definedMemoryHoles;

        /// <summary>
        /// Takes the other array's length and default value, then re-adds its frames through
        /// AddFrame.
        /// </summary>
        public VirtualByteArray(VirtualByteArray other)
        {
            Initialize(other.Length, other.DefaultValue);
            CloneFrames(other);
        }

        /// <summary>
        /// Starts with no frames, so every index from 0 to size - 1 reads as defaultValue.
        /// </summary>
        public VirtualByteArray(uint size, byte defaultValue = 0)
        {
            Initialize(size, defaultValue);
        }

        /// <summary>
        /// The length covers the bytes before firstIndex: 4 bytes at 0x10 give Length 0x14, with
        /// indexes 0 to 0x0F reading 0, the default here; contents that are all zero add no frame.
        /// </summary>
        public VirtualByteArray(byte[] contents, uint firstIndex)
        {
            Initialize((uint) (firstIndex + contents.Length), 0);
            if (contents.Length > 0)
                AddFrame(firstIndex, contents);
        }

        public VirtualByteArray(byte[] contents) : this(contents, 0)
        {
        }

        /// <summary>
        /// Returned for any position no frame covers; AddFrame and Compact treat bytes equal to it
        /// as empty.
        /// </summary>
        private byte DefaultValue { get; set; }

        /// <summary>
        /// This indexer is the core of our implementation. We return the correct item and frame depending on the value passed to get.
        /// </summary>
        public byte this[uint i]
        {
            get {
                // Both accessors throw SRecordException when i is not below Length; a null result
                // from the lookup means the index lies in a gap.
                ByteArrayFrameAndPosition fp = GetFrameAndPosition(i);
                return (fp == null) ? DefaultValue : fp.Frame.Items[fp.Position];
            }
            set {
                // Writing DefaultValue into a gap stores nothing, because AddFrame drops frames
                // made only of the default.
                ByteArrayFrameAndPosition fp = GetFrameAndPosition(i);
                // An index in a gap gets a one-byte frame; Compact merges such frames later.
                if (fp != null)
                    fp.Frame.Items[fp.Position] = value;
                else
                    AddFrame(i, new[] { value });
            }
        }

        /// <summary>
        /// Convert.ToUInt32 throws OverflowException for a negative value or one above
        /// uint.MaxValue before the bounds check runs.
        /// </summary>
        public byte this[long i]
        {
            get { return this[Convert.ToUInt32(i)]; }
            set { this[Convert.ToUInt32(i)] = value; }
        }

        public byte this[ulong i]
        {
            get { return this[Convert.ToUInt32(i)]; }
            set { this[Convert.ToUInt32(i)] = value; }
        }

        /// <summary>
        /// Counts each frame's bytes plus a fixed 4 per frame: frames of 10 and 3 bytes give 14 + 7
        /// = 21; gaps add nothing.
        /// </summary>
        public int ContentSize
        {
            get
            {
                int contentSize = 0;

                foreach (ByteArrayFrame elem in Frames)
                    contentSize += 4 + elem.Items.Length;

                return contentSize;
            }
        }

        public long Length
        {
            get { return VirtualSize; }
        }

        /// <summary>
        /// The gap-walking methods below rely on iterating these frames in ascending FirstIndex
        /// order without overlap.
        /// </summary>
        private ByteArrayFrameList Frames { get; set; }
        /// <summary>
        /// Grows only through Push; writes past it are refused by GetFrameAndPosition.
        /// </summary>
        private long VirtualSize { get; set; }

        // defining my own enumerator returns all the values in the array from the lowest to the highest
        public IEnumerator<byte> GetEnumerator()
        {
            // Yields every position, gaps included as DefaultValue, with one frame lookup per
            // index.
            for (uint i = 0; i < Length; i++)
                yield return this[i];
        }

        // the rest of the code follows familiar patterns
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public bool Equals(VirtualByteArray other)
        {
            // Length is compared first, so indexing the other array at positions covered by this
            // array's frames stays within its bounds; then every position covered by either side's
            // frames must read the same on both sides.
            return Length == other.Length && CompareFrames(other, Frames) && CompareFrames(other, other.Frames);
        }

        private void CloneFrames(VirtualByteArray other)
        {
            foreach (ByteArrayFrame elem in other.Frames)
                AddFrame(elem.FirstIndex, elem.Items);
        }

        /// <summary>
        /// Takes long so Push can pass VirtualSize directly; the index is cast to uint when the
        /// frame is built.
        /// </summary>
        private void AddFrame(long firstIndex, byte[] items)
        {
            if (items.Any(i => i != DefaultValue))
                Frames.Add(new ByteArrayFrame((uint) firstIndex, items));
        }

        /// <summary>
        /// Compares both arrays through their indexers, so a stored byte equal to the default
        /// matches a gap on the other side.
        /// </summary>
        private bool CompareFrames(VirtualByteArray other, ByteArrayFrameList frames)
        {
            foreach (ByteArrayFrame frame in frames)
            {
                for (uint i = 0; i < frame.Items.Length; i++)
                {
                    uint index = frame.FirstIndex + i;
                    if (other[index] != this[index])
                        return false;
                }
            }
            return true;
        }

        private void Initialize(long virtualSize, byte defaultValue)
        {
            _definedMemoryHoles = new List<Hole>();
            VirtualSize = virtualSize;

            Frames = new ByteArrayFrameList();
            DefaultValue = defaultValue;
        }

        /// <summary>
        /// Makes the range from startIndex to startIndex + Length - 1 of the destination match this
        /// array, gaps included.
        /// </summary>
        public void CopyTo(VirtualByteArray destinationArray, uint startIndex)
        {
            if (destinationArray == null)
                throw new SRecordException("Destination array is null");
            // Example: Length 8 and startIndex 100 need a destination of at least 108.
            if (startIndex + Length > destinationArray.Length)
                throw new SRecordException("StartIndex is illegal");

            // Gaps in this array, shifted by startIndex: one frame at 2..4 with Length 8 and
            // startIndex 100 gives holes [100,101] and [105,107].
            List<Hole> sourceHoles = RetrieveHoles(startIndex, Frames, Length);

            // Destination bytes lying under a source gap are reset to this array's default; these
            // indexes are already covered by a destination frame, so the writes change bytes in
            // place and add no frame while the frame list is being iterated.
            foreach (ByteArrayFrame frame in destinationArray.Frames)
            {
                for (uint i = 0; i < frame.Items.Length; i++)
                {
                    uint index = frame.FirstIndex + i;
                    if (BelongsToAnyHole(index, sourceHoles))
                        destinationArray[index] = DefaultValue;
                }
            }

            // Writes into destination gaps create one-byte frames, which the Compact call below
            // merges.
            foreach (ByteArrayFrame frame in Frames)
            {
                for (uint i = 0; i < frame.Items.Length; i++)
                {
                    uint index = startIndex + (i + frame.FirstIndex);
                    destinationArray[index] = frame.Items[i];
                }
            }

            destinationArray.Compact();
        }

        /// <summary>
        /// Only positions below Length are written; any further destination bytes are left
        /// unchanged.
        /// </summary>
        public void CopyTo(byte[] destinationByteArray)
        {
            if (destinationByteArray == null)
                throw new SRecordException("Destination array is null");
            if (Length > destinationByteArray.Length)
                throw new SRecordException(
                    "The length of the source virtual byte array is greater than the length of the destination byte array");

            List<Hole> sourceHoles = RetrieveHoles(0, Frames, Length);

            // Gaps are filled first, then frames are copied over, so every position from 0 to
            // Length - 1 is set.
            foreach (Hole hole in sourceHoles)
            {
                for (uint index = hole.FirstIndex; index <= hole.LastIndex; index++)
                    destinationByteArray[index] = DefaultValue;
            }

            foreach (ByteArrayFrame frame in Frames)
                frame.Items.CopyTo(destinationByteArray, frame.FirstIndex);
        }

        public byte[] ToArray()
        {
            // Allocates the full virtual length densely, however few bytes are actually stored.
            var newArray = new byte[Length];
            CopyTo(newArray);
            return newArray;
        }

        /// <summary>
        /// Linear scan with both bounds inclusive.
        /// </summary>
        private bool BelongsToAnyHole(uint index, IEnumerable<Hole> holes)
        {
            foreach (Hole hole in holes)
            {
                if (index <= hole.LastIndex && index >= hole.FirstIndex)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Walks the frames while tracking the next index expected; each jump becomes an inclusive
        /// hole, and the tail up to length - 1 is added last. Example: length 10, frames at 2..3
        /// and 6..6 give [0,1], [4,5] and [7,9]; with no frames the result is [0,9], and length 0
        /// gives none.
        /// </summary>
        private static List<Hole> RetrieveHoles(uint startIndex, ByteArrayFrameList frames, long length)
        {
            var holes = new List<Hole>();

            uint expectedFirstIndex = 0;
            foreach (ByteArrayFrame frame in frames)
            {
                if (frame.FirstIndex > expectedFirstIndex)
                    holes.Add(new Hole(expectedFirstIndex + startIndex,
                                       frame.FirstIndex - 1 + startIndex));
                // Held as uint, so indexes compare directly with the next frame's FirstIndex.
                expectedFirstIndex = (uint) (frame.FirstIndex + frame.Items.Length);
            }

            if ((length > 0) && (expectedFirstIndex < length))
                holes.Add(new Hole(expectedFirstIndex + startIndex,
                                   (uint) (length - 1 + startIndex)));

            return holes;
        }

        /// <summary>
        /// Merging runs first so that default-value runs spanning the joint between two touching
        /// frames are found as one run.
        /// </summary>
        public void Compact()
        {
            Frames.ResetAndInitializeFromList(FilterHoles(MergeContiguousFrames(Frames)));
        }

        /// <summary>
        /// Appends items at the current end and grows the length by their count; the area is not
        /// recorded as reserved, and if every byte equals the default only the length changes.
        /// </summary>
        public void Push(byte[] items)
        {
            AddFrame(VirtualSize, items);
            Push((uint) items.Length, false);
        }

        /// <summary>
        /// Grows the length by size without storing data and records the range as reserved.
        /// </summary>
        public void Push(uint size)
        {
            Push(size, true);
        }

        private void Push(uint size, bool isVirtualArea)
        {
            // Example: with VirtualSize 100, Push(20) records a hole from 100 to 120, where 120 is
            // one past the last reserved index.
            if (isVirtualArea) _definedMemoryHoles.Add(new Hole((uint) VirtualSize, (uint) VirtualSize + size));
            VirtualSize += size;
        }

        /// <summary>
        /// Example: after the Push above, address 119 returns true with endHoleRange 120, while
        /// address 120 returns false; the loop stops at the first match.
        /// </summary>
        public bool IsAddressInHoleRange(uint address, out uint endHoleRange)
        {
            bool ret = false;

            endHoleRange = 0;

            for (int i = 0; ((i < _definedMemoryHoles.Count) && !ret); i++)
            {
                ret = _definedMemoryHoles[i].FirstIndex <= address && address < _definedMemoryHoles[i].LastIndex;
                if (ret)
                    endHoleRange = _definedMemoryHoles[i].LastIndex;
            }

            return ret;
        }

        /// <summary>
        /// Replaces each frame with the pieces left after SearcHolesInFrame's runs are cut out.
        /// </summary>
        private List<ByteArrayFrame> FilterHoles(IEnumerable<ByteArrayFrame> frames)
        {
            var filteredFrames = new List<ByteArrayFrame>();

            foreach (ByteArrayFrame frame in frames)
            {
                ICollection<Hole> bigHoles = SearcHolesInFrame(frame);
                IEnumerable<ByteArrayFrame> filteredSubFrames = ExcludeHoles(frame, bigHoles);

                filteredFrames.AddRange(filteredSubFrames);
            }
            return filteredFrames;
        }

        /// <summary>
        /// Expects holes in ascending order and inside the frame, as SearcHolesInFrame produces
        /// them. Example: a frame at 10 holding 5,0,0,0,0,0,7 with default 0 has the hole [11,15]
        /// and splits into 10..10 and 16..16.
        /// </summary>
        private IEnumerable<ByteArrayFrame> ExcludeHoles(ByteArrayFrame frame, ICollection<Hole> holes)
        {
            var subFrames = new List<ByteArrayFrame>();

            if (holes.Any())
            {
                // When the first hole starts at index 0, FirstIndex - 1 wraps to uint.MaxValue,
                // and ExtractSubFrame's upper-bound check turns that range into no piece.
                subFrames.AddRange(ExtractSubFrame(frame, frame.FirstIndex, holes.First().FirstIndex - 1U));
                for (int i = 0; i < holes.Count - 1; i++)
                {
                    Hole firstHole = holes.ElementAt(i);
                    Hole secondHole = holes.ElementAt(i + 1);
                    subFrames.AddRange(ExtractSubFrame(frame, firstHole.LastIndex + 1U, secondHole.FirstIndex - 1U));
                }
                // A frame made wholly of default bytes yields one hole covering it end to end, so
                // both edge pieces are empty and the frame disappears.
                subFrames.AddRange(ExtractSubFrame(frame, holes.Last().LastIndex + 1U,
                                                   (uint) (frame.FirstIndex + frame.Items.Length - 1)));
            }
            else
                subFrames.Add(frame);

            return subFrames;
        }

        /// <summary>
        /// Returns either no frame or one frame holding a copy of the bytes from firstIndex to
        /// lastIndex inclusive; a range that is empty or reaches outside the frame gives none.
        /// </summary>
        private IEnumerable<ByteArrayFrame> ExtractSubFrame(ByteArrayFrame frame, uint firstIndex, uint lastIndex)
        {
            var subFrames = new List<ByteArrayFrame>();

            if ((firstIndex <= lastIndex) && (firstIndex >= frame.FirstIndex) &&
                (lastIndex < frame.FirstIndex + frame.Items.Length))
            {
                var items = new byte[lastIndex - firstIndex + 1U];
                for (uint index = firstIndex; index <= lastIndex; index++)
                {
                    uint newIndex = index - firstIndex;
                    uint oldIndex = index - frame.FirstIndex;
                    items[newIndex] = frame.Items[oldIndex];
                }
                subFrames.Add(new ByteArrayFrame(firstIndex, items));
            }

            return subFrames;
        }

        /// <summary>
        /// Finds runs of the default value, in absolute indexes, in ascending order.
        /// </summary>
        private ICollection<Hole> SearcHolesInFrame(ByteArrayFrame frame)
        {
            var allHoles = new List<Hole>();

            uint? currentHoleFirstIndex = null;
            uint? currentHoleLastIndex = null;

            // i is an offset within the frame; frame.FirstIndex is added only when a run is
            // stored.
            for (uint i = 0; i < frame.Items.Length; i++)
            {
                if (frame.Items[i] == DefaultValue)
                {
                    if (!currentHoleFirstIndex.HasValue)
                        currentHoleFirstIndex = i;
                    currentHoleLastIndex = i;
                }
                else
                {
                    if (currentHoleFirstIndex.HasValue)
                    {
                        allHoles.Add(new Hole(currentHoleFirstIndex.Value + frame.FirstIndex,
                                              currentHoleLastIndex.Value + frame.FirstIndex));
                        currentHoleFirstIndex = null;
                        currentHoleLastIndex = null;
                    }
                }
            }

            if (currentHoleFirstIndex.HasValue)
                allHoles.Add(new Hole(currentHoleFirstIndex.Value + frame.FirstIndex,
                                      currentHoleLastIndex.Value + frame.FirstIndex));

            // Keeps a run only if it touches either end of the frame or is longer than 4 bytes, so
            // a 4-byte default run inside a frame stays stored and a 5-byte one is cut out.
            IEnumerable<Hole> filtered = allHoles.Where(
                h =>
                h.FirstIndex == frame.FirstIndex || h.LastIndex == frame.FirstIndex + frame.Items.Length - 1 ||
                (h.LastIndex - h.FirstIndex + 1) > 4);

            return filtered.ToList();
        }

        /// <summary>
        /// Each group of touching frames becomes one frame that starts at the group's first index
        /// and holds their bytes in order.
        /// </summary>
        private static IEnumerable<ByteArrayFrame> MergeContiguousFrames(ByteArrayFrameList framesToMerge)
        {
            var mergedFrames = new List<ByteArrayFrame>();

            IEnumerable<List<ByteArrayFrame>> groupedFrames = PartitionIntoGroupsOfContiguousFrames(framesToMerge);
            foreach (var group in groupedFrames)
            {
                uint firstIndex = group[0].FirstIndex;
                var items = new byte[SumLengthOfFrames(group)];
                uint position = 0;
                for (int i = 0; i < group.Count; i++)
                {
                    group[i].Items.CopyTo(items, position);
                    position += (uint) group[i].Items.Length;
                }
                mergedFrames.Add(new ByteArrayFrame(firstIndex, items));
            }
            return mergedFrames;
        }

        private static uint SumLengthOfFrames(IEnumerable<ByteArrayFrame> group)
        {
            uint result = 0;
            foreach (ByteArrayFrame frame in group)
                result += (uint) frame.Items.Length;
            return result;
        }

        /// <summary>
        /// A frame joins the current group when it starts exactly where the previous one ends:
        /// frames at 0 (4 bytes), 4 (2 bytes) and 9 (1 byte) give the groups {0, 4} and {9}.
        /// </summary>
        private static IEnumerable<List<ByteArrayFrame>> PartitionIntoGroupsOfContiguousFrames(
            ByteArrayFrameList frames)
        {
            var groups = new List<List<ByteArrayFrame>>();
            // Seeding with the first frame lets the loop compare each frame only with the one
            // before it.
            List<ByteArrayFrame> currentGroup = (frames.Count == 0) ? new List<ByteArrayFrame>() : new List<ByteArrayFrame> {frames[0]};
            for (int i = 0; i < frames.Count - 1; i++)
            {
                if (frames[i + 1].FirstIndex == frames[i].FirstIndex + frames[i].Items.Length)
                    currentGroup.Add(frames[i + 1]);
                else
                {
                    groups.Add(currentGroup);
                    currentGroup = new List<ByteArrayFrame> {frames[i + 1]};
                }
            }
            // Without this check, an empty frame list would produce one empty group, and indexing
            // group[0] would fail.
            if (frames.Count != 0)
                groups.Add(currentGroup);

            return groups;
        }

        /// <summary>
        /// Returns null for an index inside the array that no frame covers; the offset within the
        /// frame is i - FirstIndex.
        /// </summary>
        private ByteArrayFrameAndPosition GetFrameAndPosition(uint i)
        {
            if (i >= Length)
                throw new SRecordException("Index out of bounds of the array");

            ByteArrayFrameAndPosition fp = null;
            ByteArrayFrame f = Frames.FindFrameCoveringPosition(i);
            if (f != null)
                fp = new ByteArrayFrameAndPosition { Frame = f, Position = i - f.FirstIndex };
            return fp;
        }

        public override int GetHashCode()
        {
            return Frames.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return (obj is VirtualByteArray) && Equals(obj as VirtualByteArray);
        }

        /// <summary>
        /// Gap positions are counted arithmetically, with the predicate called once on
        /// DefaultValue. Example: Length 10, one frame at 0 holding 0,1,0, default 0 and the test b
        /// == 0 give 7 gap bytes (3 to 9) plus 2 stored zeros = 9.
        /// </summary>
        public uint Count(BytePredicate predicate)
        {
            uint count = 0;
            if (predicate(DefaultValue))
            {
                List<Hole> holes = RetrieveHoles(0, Frames, Length);
                foreach (Hole hole in holes)
                {
                    var holeCount = hole.LastIndex - hole.FirstIndex + 1;
                    count += holeCount;
                }
            }
            // Stored bytes are always tested one by one, so stored bytes equal to the default are
            // counted in the frames and never in the gaps.
            foreach (ByteArrayFrame frame in Frames)
            {
                for (uint i = 0; i < frame.Items.Length; i++)
                    if (predicate(frame.Items[i])) count++;
            }
            return count;
        }
    }
}
