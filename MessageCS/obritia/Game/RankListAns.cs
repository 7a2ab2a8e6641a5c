/*
 * Protobuf-net reply carrying a repeated list of RankInfo entries and an optional modifier string.
 */
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace obritia.Game
{
    [ProtoContract]
    public class RankListAns
    {
        private readonly List<RankInfo> _infos = new List<RankInfo>();
        [ProtoMember(1, DataFormat = DataFormat.Default)]
        public List<RankInfo> infos
        {
            get { return _infos; }
        }
        /// <summary>
        /// Optional with DefaultValue(""), so protobuf-net skips it when it is empty. An absent
        /// field keeps the initial empty string, not null.
        /// </summary>
        private string _modifier = "";
        [ProtoMember(2, IsRequired = false, DataFormat = DataFormat.Default), DefaultValue("")]
        public string modifier
        {
            get { return _modifier; }
            set { _modifier = value; }
        }
    }
}
