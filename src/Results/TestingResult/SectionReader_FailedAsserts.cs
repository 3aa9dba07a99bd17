/*
 * Decodes a packed binary section of failed assert records into FailedAssert objects. Each record
 * is a 4-byte header (a big-endian 16-bit index, a comparer byte and a data type id byte),
 * followed by the actual value and then the expected value, each as long as the type needs.
 * GetDataTypeAsString maps the id to a type name, and that name drives both GetDataLength and
 * GetDataValue, which turns the bytes into a display string.
 */
using System;
using System.Collections.Generic;
using System.Buffers.Binary;
using System.Buffers;
using System.Linq;

namespace AxUnit.Runner.Core.Results.TestingResult
{
    public class SectionReader_FailedAsserts
    {
        /// <summary>
        /// Type names shared by the three lookups. A name returned by GetDataTypeAsString needs a
        /// matching case in GetDataLength and GetDataValue, or reading a record of that type
        /// throws.
        /// </summary>
        private const string unknown = "UNKNOWN";
        private const string boolType = "BOOL";
        private const string byteType = "BYTE";
        private const string wordType = "WORD";
        private const string dwordType = "DWORD";
        private const string lwordType = "LWORD";
        private const string sintType = "SINT";
        private const string intType = "INT";
        private const string dintType = "DINT";
        private const string lintType = "LINT";
        private const string usintType = "USINT";
        private const string uintType = "UINT";
        private const string udintType = "UDINT";
        private const string ulintType = "ULINT";
        private const string realType = "REAL";
        private const string lrealType = "LREAL";
        private const string timeType = "TIME";
        private const string ltimeType = "LTIME";
        private const string dateType = "DATE";
        private const string ldateType = "LDATE";
        private const string timeofdayType = "TIME_OF_DAY";
        private const string ltimeofdayType = "LTIME_OF_DAY";
        private const string dateandtimeType = "DATE_AND_TIME";
        private const string ldateandtimeType = "LDATE_AND_TIME";
        private const string charType = "CHAR";
        private const string wcharType = "WCHAR";
        private const string stringType = "STRING";
        private const string wstringType = "WSTRING";

        public List<FailedAssert> ReadFailedAssertSection(byte[] section)
        {
            var failedAsserts = new List<FailedAssert>();
            // Records carry no count or padding, so the loop ends only once offset reaches or
            // passes the section length after the last record.
            var offset = 0;

            while (offset < section.Length)
            {
                // Bytes 0 and 1 of the record hold the assert index, high byte first.
                var index = BinaryPrimitives.ReadUInt16BigEndian(section.AsSpan(offset, 2));
                // Any byte value casts to ComparerType, including values with no named member,
                // because no range check is done.
                var comparison = (ComparerType)Convert.ToUInt16(section[offset + 2]);
                var dataType = GetDataTypeAsString(Convert.ToUInt16(section[offset + 3]));
                // For INT (id 3) the length is 2, so the actual value sits at bytes 4 to 5 of the
                // record and the expected value at bytes 6 to 7.
                var dataLength = GetDataLength( dataType );
                
                // A record cut short by the end of the section makes this span constructor throw
                // ArgumentOutOfRangeException. For UNKNOWN the length is 0, so both values come
                // out as empty strings.
                var actualSpan = new ReadOnlySpan<byte>(section, offset + 4, dataLength);
                var actual     = GetDataValue(dataType, actualSpan);

                var expectedSpan = new ReadOnlySpan<byte>(section, offset + 4 + dataLength, dataLength);
                var expected     = GetDataValue(dataType, expectedSpan);

                failedAsserts.Add(new FailedAssert(index, comparison, actual, expected));

                // A record is the header plus two values, so an LREAL record takes 4 + 8 * 2 = 20
                // bytes before the next one starts.
                var currentLength = 4 + dataLength * 2;
                offset += currentLength;
            }

            return failedAsserts;
        }

        /// <summary>
        /// Ids 12 to 15 map to the bit string types, listed after the numeric ones. Any id above 17
        /// throws.
        /// </summary>
        private static string GetDataTypeAsString(ushort dataTypeId)
        {
            switch( dataTypeId )
            {
                case 0:                  
                    return unknown;
                case 1:
                    return boolType;
                case 2:
                    return sintType;
                case 3:
                    return intType;
                case 4:
                    return dintType;
                case 5:
                    return lintType;
                case 6:
                    return usintType;
                case 7:
                    return uintType;
                case 8:
                    return udintType;
                case 9:
                    return ulintType;
                case 10:
                    return realType;
                case 11:
                    return lrealType;
                case 12:
                    return byteType;
                case 13:
                    return wordType;
                case 14:
                    return dwordType;
                case 15:
                    return lwordType;
                case 16:
                    return charType;
                case 17:
                    return wstringType;
                default:
                    throw new Exception("Section reader for failed asserts could not identify data type!");
            }
        }

        private static string GetDataValue(string dataType, ReadOnlySpan<byte> dataSpan)
        {
            switch(dataType)
            {
                case unknown:
                    return string.Empty;
                case boolType:
                    // Reads one byte, and any nonzero value gives True.
                    return BitConverter.ToBoolean(dataSpan.ToArray(), 0).ToString();
                case byteType:
                    var b = dataSpan[0];
                    return b.ToString();
                case sintType:
                    // Reinterprets the byte as signed, so 0xFF shows as -1.
                    return ((sbyte)dataSpan[0]).ToString();
                case intType:
                    // For example, the bytes 0x01 0x02 give 258.
                    var i16 = BinaryPrimitives.ReadInt16BigEndian(dataSpan);
                    return i16.ToString();
                case dintType:
                    var i32 = BinaryPrimitives.ReadInt32BigEndian(dataSpan);
                    return i32.ToString();
                case lintType:
                    Int64 i64 = BinaryPrimitives.ReadInt64BigEndian(dataSpan);
                    return i64.ToString();
                case usintType:
                    var u8 = dataSpan[0];
                    return u8.ToString();
                case uintType:
                    var u16 = BinaryPrimitives.ReadUInt16BigEndian(dataSpan);
                    return u16.ToString();
                case udintType:
                    UInt32 u32 = BinaryPrimitives.ReadUInt32BigEndian(dataSpan);
                    return u32.ToString();
                case ulintType:
                    var u64 = BinaryPrimitives.ReadUInt64BigEndian(dataSpan);
                    return u64.ToString();
                case realType:
                    // The big-endian bytes are reversed into little-endian order before
                    // BitConverter reads them. ToString uses the current culture, so the decimal
                    // separator may be a comma.
                    return BitConverter.ToSingle(dataSpan.ToArray().Reverse().ToArray(), 0).ToString();
                case lrealType:
                    return BitConverter.ToDouble(dataSpan.ToArray().Reverse().ToArray(), 0).ToString();
                case wordType:
                    var w16 = BinaryPrimitives.ReadUInt16BigEndian(dataSpan);
                    return w16.ToString();
                case dwordType:
                    UInt32 d32 = BinaryPrimitives.ReadUInt32BigEndian(dataSpan);
                    return d32.ToString();
                case lwordType:
                    var dw64 = BinaryPrimitives.ReadUInt64BigEndian(dataSpan);
                    return dw64.ToString();
                default:
                    throw new Exception("Section reader for failed asserts could not convert data!");
            }
        }

        /// <summary>
        /// Byte size of one value of the type; each record holds two such values after its header.
        /// </summary>
        private int GetDataLength(string dataType)
        {
            switch( dataType )
            {
                case unknown:
                    return 0;
                case boolType:
                    return 1;
                case byteType:
                    return 1;
                case sintType:
                    return 1;
                case intType:
                    return 2;
                case dintType:
                    return 4;
                case lintType:
                    return 8;
                case usintType:
                    return 1;
                case uintType:
                    return 2;
                case udintType:
                    return 4;
                case ulintType:
                    return 8;
                case realType:
                    return 4;
                case lrealType:
                    return 8;
                case wordType:
                    return 2;
                case dwordType:
                    return 4;
                case lwordType:
                    return 8;
                
                default:
                    throw new Exception("Section reader for failed asserts could not determine length of data!");
            }
        }
    }

    }
