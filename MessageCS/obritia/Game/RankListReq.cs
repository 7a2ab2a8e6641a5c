/*
 * Protobuf-net request holding a repeated list of Item sub-messages, where each Item gives a rank
 * table number, a name and an optional modifier string. The outer message carries nothing else, so
 * an empty list encodes to zero bytes.
 */
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace obritia.Game
{
    [ProtoContract]
    public class RankListReq
    {
        [ProtoContract]
        public class Item
        {
            private uint _rankTable;
            [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
            public uint rankTable
            {
                get { return _rankTable; }
                set { _rankTable = value; }
            }

            private string _name;
            [ProtoMember(2, IsRequired = true, DataFormat = DataFormat.Default)]
            public string name
            {
                get { return _name; }
                set { _name = value; }
            }
            /// <summary>
            /// Starts as "" and is left out of the stream while it equals that default, the same
            /// pattern as modifier on RankListAns.
            /// </summary>
            private string _modifier = "";
            [ProtoMember(3, IsRequired = false, DataFormat = DataFormat.Default), DefaultValue("")]
            public string modifier
            {
                get { return _modifier; }
                set { _modifier = value; }
            }
        }


        /// <summary>
        /// Getter-only list that is filled in place during decoding. Each Item is written as its
        /// own length-delimited entry under tag 1.
        /// </summary>
        private readonly List<Item> _items = new List<Item>();
        [ProtoMember(1, DataFormat = DataFormat.Default)]
        public List<Item> items
        {
            get { return _items; }
        }
    }
}
