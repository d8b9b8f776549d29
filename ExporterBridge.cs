/*
 * Hosts an Exporter remoting endpoint on an IPC channel and routes typed requests through one
 * shared ExporterImplementation. Configure stores the services, the two security flags and the key
 * in static fields. InitializeChannel then builds the implementation, hands it to Exporter,
 * creates and registers an IpcChannel, and publishes Exporter as a singleton, guarded by a lock
 * and the volatile initialized flag. Each Send or Execute method runs that setup lazily, writes
 * its arguments into byte arrays with BinaryWriter, wraps them in a TaskObject of a fixed
 * TaskKinds value and passes it to the implementation. The reply bytes are read back into that
 * method's own result type, and failures caught here come back as result objects carrying an error
 * ResultCode and a message.
 */
using System;
using System.Collections.Generic;
using System.Security.Principal;

using TortaRo.ExporterLib;

using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels.Ipc;
using System.Runtime.Remoting.Channels;
using System.IO;

/// <summary>
/// All state is static, so one implementation and one channel registration serve the whole
/// AppDomain, and every method below shares them.
/// </summary>
internal sealed class ExporterBridge
    {
        /// <summary>
        /// Key text passed both to the implementation and to SystemDefaults.BuildKey to name the
        /// channel; it stays null until Configure runs.
        /// </summary>
        private static string keySource;

        /// <summary>
        /// Becomes true only at the end of a fully successful InitializeChannel. It is volatile so
        /// the unlocked check outside the lock sees a write made by another thread inside it.
        /// </summary>
        static volatile bool initialized = false;
        /// <summary>
        /// Serializes InitializeChannel so two threads cannot both build an implementation and
        /// register a channel.
        /// </summary>
        static Object syncRoot = new Object();
        /// <summary>
        /// Assigned inside InitializeChannel before the channel is registered, so after a failed
        /// attempt it already holds an instance even though initialized is still false.
        /// </summary>
        static ExporterImplementation implementation = null;
        static RecordService recordService = null;
        static IReportingService reportingService = null;
        /// <summary>
        /// Feeds BuildKey, and together with daclEnabled decides whether the property-dictionary
        /// channel constructor is tried.
        /// </summary>
        static bool securityEnabled = false;
        static bool daclEnabled = false;

        /// <summary>
        /// Only stores its arguments. They take effect at the next InitializeChannel that actually
        /// builds, so calling it after setup has succeeded leaves the existing implementation and
        /// channel unchanged.
        /// </summary>
        public static void Configure(RecordService service, IReportingService reporting, bool secure, bool restrictDacl, string key)
        {
            recordService    = service;
            reportingService = reporting;
            securityEnabled  = secure;
            daclEnabled      = restrictDacl;
            keySource = key;
        }
        /// <summary>
        /// Reads the flag without taking the lock, so it can report false while another thread is
        /// partway through InitializeChannel.
        /// </summary>
        public static bool IsInitialized()
        {
            return initialized;
        }
        public static string GetNullValue()
        {
            return null;
        }
        /// <summary>
        /// Returns null when setup succeeds and also when it was already done, and a localized
        /// message when a caught step fails. Callers can therefore treat null as meaning
        /// initialized is now true.
        /// </summary>
        public static string InitializeChannel()
        {
            // Fast path without the lock; once setup is done, every later call ends here.
            if (ExporterBridge.initialized)
                return null; // Уже создан
            lock (syncRoot)
            {
                // Second check under the lock, so a thread that waited here while another finished
                // setup does not repeat it.
                if (ExporterBridge.initialized)
                    return null; // Уже создан
                // The implementation is built and handed to Exporter before the channel exists. If
                // a later step returns an error, these assignments remain, and the next call
                // repeats them with a new instance.
                ExporterBridge.implementation = new ExporterImplementation(recordService, reportingService, securityEnabled, daclEnabled, keySource);
                Exporter.SetExporterImplementation(ExporterBridge.implementation);

                // The channel name depends on the key and the security flag, so Configure must run
                // before the first setup for the name to use real values.
                string channelName = SystemDefaults.BuildKey(keySource, securityEnabled);
                IpcChannel channel = null;
                try
                {
                    // Stays false when the restricted path is skipped or the account lookup fails,
                    // so the plain named-channel constructor below is used instead.
                    bool created = false;
                    // The property-dictionary path is taken only when both securityEnabled and
                    // daclEnabled are true.
                    if (securityEnabled && daclEnabled)
                    {
                        Dictionary<string, string> properties = new Dictionary<string, string>();
                        // Property names come from ResourceStore; this first entry carries the
                        // computed channel name.
                        properties[ResourceStore.ResolveString(-415516851)] = channelName;

                        bool groupResolved = false;
                        // WorldSid is the built-in everyone group; translating it gives the
                        // group's account name as the local system spells it, rather than a fixed
                        // string.
                        SecurityIdentifier everyone = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                        try
                        {
                            // If Translate throws IdentityNotMappedException or another
                            // SystemException, the exception is swallowed, groupResolved stays
                            // false, and the code falls through to the plain channel.
                            NTAccount account = (NTAccount)everyone.Translate(typeof(NTAccount));
                            properties[ResourceStore.ResolveString(-415516836)] = account.Value;
                            groupResolved = true;
                        }
                        catch (IdentityNotMappedException)
                        {
                        }
                        catch (SystemException)
                        {
                        }
                        if (groupResolved)
                        {
                            // Null client and server sink providers leave the channel with its
                            // default sinks; only the dictionary entries customize it.
                            channel = new IpcChannel(properties, null, null);
                            created = true;
                        }
                    }
                    if (!created)
                        channel = new IpcChannel(channelName);

                    // Registers the channel with ChannelServices for this AppDomain. Each catch
                    // clause below maps one expected exception type to its own localized message
                    // and leaves initialized false; any other exception type escapes to the
                    // caller, and the lock is released as the stack unwinds.
                    ChannelServices.RegisterChannel(channel, false);
                }
                catch (ArgumentNullException)
                {
                    // EndOfStream-like argument failures during channel creation or registration
                    // end setup here with LocalizedString157.
                    return LocalizedStrings.LocalizedString157();
                }
                catch (RemotingException)
                {
                    // A RemotingException, for instance from registering a channel whose name is
                    // already taken in this AppDomain, ends setup with LocalizedString023.
                    return LocalizedStrings.LocalizedString023();
                }
                catch (System.Security.SecurityException)
                {
                    return LocalizedStrings.LocalizedString140();
                }
                catch (NotSupportedException)
                {
                    return LocalizedStrings.LocalizedString056();
                }

                try
                {
                    // Publishes Exporter as a WellKnownObjectMode.Singleton under the URI text
                    // from LocalizedString144, so every remote call reaches one server object.
                    RemotingConfiguration.RegisterWellKnownServiceType(typeof(Exporter), LocalizedStrings.LocalizedString144(), WellKnownObjectMode.Singleton);
                }
                catch (System.Security.SecurityException)
                {
                    // Reaching this return leaves the channel registered while initialized stays
                    // false.
                    return LocalizedStrings.LocalizedString141();
                }

                // Set last, so a true flag means the implementation, the channel and the service
                // type were all set up.
                ExporterBridge.initialized = true;
            }
            return null;
        }
        /// <summary>
        /// Sends an envelope as a GetBeginSaldo task with the save record as header and no extra
        /// block, then decodes the reply as a ParameterTable.
        /// </summary>
        public static ParameterTable SendExportTask(PayloadEnvelope envelope, SaveRecord save, ConnectionScope scope)
        {
            // Setup is tried lazily, and only when the save record's profile reports a connection.
            // An unconnected profile returns LocalizedString101 without touching the channel.
            if (!ExporterBridge.initialized)
            {
                if (!save.GetProfile().IsConnected())
                    return new ParameterTable(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString101());
                string error = InitializeChannel();
                if (error != null)
                    return new ParameterTable(ResultCode.OneCConnectionError, error);
            }
            // Stops with LocalizedString113 if setup is still incomplete, so a task never runs
            // against a missing implementation.
            if (!ExporterBridge.initialized)
                return new ParameterTable(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString113());
            // Payload and header go through separate streams, so the implementation receives them
            // as two distinct byte arrays. Flush runs before ToArray so everything the writer
            // holds reaches the stream first.
            byte[] payload;
            using (MemoryStream ms = new MemoryStream())
                using(BinaryWriter bw = new BinaryWriter(ms))
                {
                    envelope.WriteTo(bw);
                    bw.Flush();
                    payload = ms.ToArray();
                }
            byte[] header;
            using (MemoryStream ms = new MemoryStream())
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    save.WriteTo(bw);
                    bw.Flush();
                    header = ms.ToArray();
                }
            // The fourth TaskObject argument is null because this kind carries no extra block.
            TaskObject to = new TaskObject(TaskKinds.GetBeginSaldo, header, payload, null);
            // The caller's scope travels alongside the task; everything the remote side returns
            // arrives in one NamedBytes.
            NamedBytes reply = ExporterBridge.implementation.ExecuteTask(to, scope);

            // из 1С
            if (reply.GetLabel() != null)
                return new ParameterTable(ResultCode.OneCConnectionError, reply.GetLabel(), null, null);
            // Only a null label lets processing continue. A reply with neither a label nor a
            // payload is reported with LocalizedString158.
            if (reply.GetPayload() == null)
                return new ParameterTable(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString158(), null, null);
            // A truncated payload raises EndOfStreamException and other stream faults raise
            // IOException; both map to LocalizedString046. Any other exception from Deserialize
            // propagates to the caller.
            ParameterTable ret = null;
            try
            {
                using (MemoryStream ms = new MemoryStream(reply.GetPayload()))
                    using(BinaryReader br = new BinaryReader(ms))
                        ret = ParameterTable.Deserialize(br);
            }
            catch (EndOfStreamException)
            {
                return new ParameterTable(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString046(), null, null);
            }
            catch (IOException)
            {
                return new ParameterTable(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString046(), null, null);
            }

            // A successful read is returned exactly as Deserialize produced it, with no further
            // check of its result code.
            return ret;
        }
        /// <summary>
        /// Sends a GetDocs task made of three blocks: the serialized packet, the save record as
        /// header, and an extra block whose content is chosen by the packet's CatalogKind.
        /// </summary>
        public static TaggedValue SendComplexTask(LayoutPacket packet, SaveRecord save, NamedProvider provider, ConnectionScope scope, TableRecord2 table, TableDefinition4 definition)
        {
            if (!ExporterBridge.initialized)
            {
                if (!save.GetProfile().IsConnected())
                    return new TaggedValue(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString101());
                string error = InitializeChannel();
                if (error != null)
                    return new TaggedValue(ResultCode.OneCConnectionError, error);
            }
            if (!ExporterBridge.initialized)
                return new TaggedValue(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString113());
            // The packet writes itself with Serialize, unlike the envelope and batch types
            // elsewhere, which use WriteTo.
            byte[] payload;
            using (MemoryStream ms = new MemoryStream())
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    packet.Serialize(bw);
                    bw.Flush();
                    payload = ms.ToArray();
                }
            byte[] header;
            using (MemoryStream ms = new MemoryStream())
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    save.WriteTo(bw);
                    bw.Flush();
                    header = ms.ToArray();
                }
            byte[] extra;
            using (MemoryStream ms = new MemoryStream())
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    // Each case casts provider to a different concrete type through object, which
                    // compiles whatever NamedProvider's static relation to those types is. A
                    // provider of another runtime type throws InvalidCastException, and this
                    // method does not catch it.
                    switch (packet.GetKind())
                    {
                        case CatalogKind.PairShetaSets:
                            ((TableRecord2)(object)provider).Serialize(bw);
                            break;
                        case CatalogKind.Currencies:
                            ((ViewSchema)(object)provider).WriteView(bw);
                            break;
                        // For ShetaSets the provider is written first, then table and definition,
                        // each only when it is non-null. Depending on those arguments, the extra
                        // block therefore holds one, two or three sections in that order.
                        case CatalogKind.ShetaSets:
                            ((NestedGraphRecord)(object)provider).WriteTo(bw);
                            if (table != null)
                                table.Serialize(bw);
                            if (definition != null)
                                definition.Write(bw);
                            break;
                        // PairSets writes the provider through TableDefinition4, the same type as
                        // the definition parameter that ShetaSets may append.
                        case CatalogKind.PairSets:
                            ((TableDefinition4)(object)provider).Write(bw);
                            break;
                        case CatalogKind.Japanese:
                            ((ItemSource)(object)provider).Serialize(bw);
                            break;
                        case CatalogKind.BankAccounts:
                            ((SchemaTable)(object)provider).Serialize(bw);
                            break;
                    }
                    // A kind with no case writes nothing, so extra becomes a zero-length array
                    // rather than null.
                    bw.Flush();
                    extra = ms.ToArray();
                }
            // This is the only task in this class that fills the fourth TaskObject argument.
            TaskObject to = new TaskObject(TaskKinds.GetDocs, header, payload, extra);
            NamedBytes reply = ExporterBridge.implementation.ExecuteTask(to, scope);

            // из 1С
            if (reply.GetLabel() != null)
                return new TaggedValue(ResultCode.OneCConnectionError, reply.GetLabel());
            // Follows the same reply rules as SendExportTask: a label becomes the message, and a
            // null payload gives LocalizedString158.
            if (reply.GetPayload() == null)
                return new TaggedValue(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString158());
            // The reply decodes as TaggedValue, and the error results here use its two-argument
            // constructor.
            TaggedValue ret = null;
            try
            {
                using (MemoryStream ms = new MemoryStream(reply.GetPayload()))
                    using(BinaryReader br = new BinaryReader(ms))
                        ret = TaggedValue.Deserialize(br);
            }
            catch (EndOfStreamException)
            {
                return new TaggedValue(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString046());
            }
            catch (IOException)
            {
                return new TaggedValue(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString046());
            }

            return ret;
        }
        /// <summary>
        /// Sends a batch as a GetKindsAndCurrencies task and reads a SavedState back. No
        /// ConnectionScope is taken or forwarded.
        /// </summary>
        public static SavedState SendImportTask(BatchPayload batch, SaveRecord save)
        {
            if (!ExporterBridge.initialized)
            {
                if (!save.GetProfile().IsConnected())
                    return new SavedState(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString101());
                string error = InitializeChannel();
                if (error != null)
                    return new SavedState(ResultCode.OneCConnectionError, error);
            }
            if (!ExporterBridge.initialized)
                return new SavedState(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString113());
            byte[] payload;
            using (MemoryStream ms = new MemoryStream())
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    batch.WriteTo(bw);
                    bw.Flush();
                    payload = ms.ToArray();
                }
            byte[] header;
            using (MemoryStream ms = new MemoryStream())
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    save.WriteTo(bw);
                    bw.Flush();
                    header = ms.ToArray();
                }
            TaskObject to = new TaskObject(TaskKinds.GetKindsAndCurrencies, header, payload, null);
            // Scope is null because this method has no scope parameter.
            NamedBytes reply = ExporterBridge.implementation.ExecuteTask(to, null);

            // из 1С
            if (reply.GetLabel() != null)
                return new SavedState(ResultCode.OneCConnectionError, reply.GetLabel());
            if (reply.GetPayload() == null)
                return new SavedState(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString158());
            // SavedState.Read is the decoder here, and its stream exceptions are mapped to
            // LocalizedString046 like the others.
            SavedState ret = null;
            try
            {
                using (MemoryStream ms = new MemoryStream(reply.GetPayload()))
                    using(BinaryReader br = new BinaryReader(ms))
                        ret = SavedState.Read(br);
            }
            catch (EndOfStreamException)
            {
                return new SavedState(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString046());
            }
            catch (IOException)
            {
                return new SavedState(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString046());
            }

            return ret;
        }
        /// <summary>
        /// Shared first half of the six catalog queries. It runs the lazy setup, then writes an
        /// envelope built from -1, a null second argument and the requested kind as payload, with
        /// the save record as header. It returns null with both arrays filled, or an error message
        /// with both left null.
        /// </summary>
        static string PrepareCatalogRequest(PayloadRecord4 record, SaveRecord save, ConnectionScope scope, CatalogKind kind, out byte[] payload, out byte[] header)
        {
            // Out parameters must be assigned on every path, so they start null and stay null on
            // each early return with a message.
            payload = null;
            header = null;
            if (!ExporterBridge.initialized)
            {
                if (!save.GetProfile().IsConnected())
                    return LocalizedStrings.LocalizedString101();
                string error = InitializeChannel();
                if (error != null)
                    return error;
            }
            if (!ExporterBridge.initialized)
                return LocalizedStrings.LocalizedString113();
            // Only the kind differs between callers; the other two envelope arguments are the same
            // for all six.
            PayloadEnvelope envelope = new PayloadEnvelope(-1, null, kind);
            using (MemoryStream ms = new MemoryStream())
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    envelope.WriteTo(bw);
                    bw.Flush();
                    payload = ms.ToArray();
                }
            using (MemoryStream ms = new MemoryStream())
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    save.WriteTo(bw);
                    bw.Flush();
                    header = ms.ToArray();
                }
            return null;
        }
        /// <summary>
        /// Catalog query for PairSets. Like the five methods after it, it sends a GetPairing task
        /// with no extra block and differs only in the kind and in the result type it decodes.
        /// </summary>
        public static SchemaDefinition ExecuteExportTask(PayloadRecord4 record, SaveRecord save, ConnectionScope scope)
        {
            byte[] payload;
            byte[] header;
            string what = PrepareCatalogRequest(record, save, scope, CatalogKind.PairSets, out payload, out header);
            // A non-null message means setup was refused or failed. The method then returns before
            // the implementation is used, and the two arrays are never read.
            if (what != null)
                return new SchemaDefinition(ResultCode.OneCConnectionError, what);

            TaskObject to = new TaskObject(TaskKinds.GetPairing, header, payload, null);
            NamedBytes reply = ExporterBridge.implementation.ExecuteTask(to, scope);

            // из 1С
            if (reply.GetLabel() != null)
                return new SchemaDefinition(ResultCode.OneCConnectionError, reply.GetLabel(), null, null);
            if (reply.GetPayload() == null)
                return new SchemaDefinition(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString158(), null, null);
            SchemaDefinition ret = null;
            try
            {
                using (MemoryStream ms = new MemoryStream(reply.GetPayload()))
                    using (BinaryReader br = new BinaryReader(ms))
                        ret = SchemaDefinition.Deserialize(br);
            }
            catch (EndOfStreamException)
            {
                return new SchemaDefinition(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString046(), null, null);
            }
            catch (IOException)
            {
                return new SchemaDefinition(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString046(), null, null);
            }

            return ret;
        }
        /// <summary>
        /// The same GetPairing query, but for PairShetaSets, with the reply decoded as
        /// DatabaseSchema.
        /// </summary>
        public static DatabaseSchema ExecuteImportTask(PayloadRecord4 record, SaveRecord save, ConnectionScope scope)
        {
            byte[] payload;
            byte[] header;
            string what = PrepareCatalogRequest(record, save, scope, CatalogKind.PairShetaSets, out payload, out header);
            if (what != null)
                return new DatabaseSchema(ResultCode.OneCConnectionError, what);

            TaskObject to = new TaskObject(TaskKinds.GetPairing, header, payload, null);
            NamedBytes reply = ExporterBridge.implementation.ExecuteTask(to, scope);

            // из 1С
            if (reply.GetLabel() != null)
                return new DatabaseSchema(ResultCode.OneCConnectionError, reply.GetLabel(), null, null);
            if (reply.GetPayload() == null)
                return new DatabaseSchema(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString158(), null, null);
            DatabaseSchema ret = null;
            try
            {
                using (MemoryStream ms = new MemoryStream(reply.GetPayload()))
                    using (BinaryReader br = new BinaryReader(ms))
                        ret = DatabaseSchema.Deserialize(br);
            }
            catch (EndOfStreamException)
            {
                return new DatabaseSchema(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString046(), null, null);
            }
            catch (IOException)
            {
                return new DatabaseSchema(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString046(), null, null);
            }

            return ret;
        }
        /// <summary>
        /// The same GetPairing query for ShetaSets, with the reply decoded as SchemaDefinition2.
        /// </summary>
        public static SchemaDefinition2 ExecuteReadTask(PayloadRecord4 record, SaveRecord save, ConnectionScope scope)
        {
            byte[] payload;
            byte[] header;
            string what = PrepareCatalogRequest(record, save, scope, CatalogKind.ShetaSets, out payload, out header);
            if (what != null)
                return new SchemaDefinition2(ResultCode.OneCConnectionError, what);

            TaskObject to = new TaskObject(TaskKinds.GetPairing, header, payload, null);
            NamedBytes reply = ExporterBridge.implementation.ExecuteTask(to, scope);

            // из 1С
            if (reply.GetLabel() != null)
                return new SchemaDefinition2(ResultCode.OneCConnectionError, reply.GetLabel(), null, null);
            if (reply.GetPayload() == null)
                return new SchemaDefinition2(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString158(), null, null);
            SchemaDefinition2 ret = null;
            try
            {
                using (MemoryStream ms = new MemoryStream(reply.GetPayload()))
                    using (BinaryReader br = new BinaryReader(ms))
                        ret = SchemaDefinition2.Deserialize(br);
            }
            catch (EndOfStreamException)
            {
                return new SchemaDefinition2(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString046(), null, null);
            }
            catch (IOException)
            {
                return new SchemaDefinition2(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString046(), null, null);
            }

            return ret;
        }
        /// <summary>
        /// The same GetPairing query for Currencies, decoded with TableDescriptor2.Read. Example:
        /// with setup not yet done and a connected profile, a RemotingException during registration
        /// makes PrepareCatalogRequest return LocalizedString023. This method then returns a
        /// TableDescriptor2 carrying that text, and no task is sent.
        /// </summary>
        public static TableDescriptor2 ExecuteQueryTask(PayloadRecord4 record, SaveRecord save, ConnectionScope scope)
        {
            byte[] payload;
            byte[] header;
            string what = PrepareCatalogRequest(record, save, scope, CatalogKind.Currencies, out payload, out header);
            if (what != null)
                return new TableDescriptor2(ResultCode.OneCConnectionError, what);

            TaskObject to = new TaskObject(TaskKinds.GetPairing, header, payload, null);
            NamedBytes reply = ExporterBridge.implementation.ExecuteTask(to, scope);

            // из 1С
            if (reply.GetLabel() != null)
                return new TableDescriptor2(ResultCode.OneCConnectionError, reply.GetLabel(), null, null);
            if (reply.GetPayload() == null)
                return new TableDescriptor2(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString158(), null, null);
            TableDescriptor2 ret = null;
            try
            {
                using (MemoryStream ms = new MemoryStream(reply.GetPayload()))
                    using (BinaryReader br = new BinaryReader(ms))
                        ret = TableDescriptor2.Read(br);
            }
            catch (EndOfStreamException)
            {
                return new TableDescriptor2(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString046(), null, null);
            }
            catch (IOException)
            {
                return new TableDescriptor2(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString046(), null, null);
            }

            return ret;
        }
        /// <summary>
        /// The same GetPairing query for Japanese, decoded with ItemResult3.ReadFrom.
        /// </summary>
        public static ItemResult3 ExecuteStatusTask(PayloadRecord4 record, SaveRecord save, ConnectionScope scope)
        {
            byte[] payload;
            byte[] header;
            string what = PrepareCatalogRequest(record, save, scope, CatalogKind.Japanese, out payload, out header);
            if (what != null)
                return new ItemResult3(ResultCode.OneCConnectionError, what);

            TaskObject to = new TaskObject(TaskKinds.GetPairing, header, payload, null);
            NamedBytes reply = ExporterBridge.implementation.ExecuteTask(to, scope);

            // из 1С
            if (reply.GetLabel() != null)
                return new ItemResult3(ResultCode.OneCConnectionError, reply.GetLabel(), null, null);
            if (reply.GetPayload() == null)
                return new ItemResult3(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString158(), null, null);
            ItemResult3 ret = null;
            try
            {
                using (MemoryStream ms = new MemoryStream(reply.GetPayload()))
                    using (BinaryReader br = new BinaryReader(ms))
                        ret = ItemResult3.ReadFrom(br);
            }
            catch (EndOfStreamException)
            {
                return new ItemResult3(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString046(), null, null);
            }
            catch (IOException)
            {
                return new ItemResult3(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString046(), null, null);
            }

            return ret;
        }
        /// <summary>
        /// The same GetPairing query for BankAccounts, decoded as RuleSet.
        /// </summary>
        public static RuleSet ExecuteListTask(PayloadRecord4 record, SaveRecord save, ConnectionScope scope)
        {
            byte[] payload;
            byte[] header;
            string what = PrepareCatalogRequest(record, save, scope, CatalogKind.BankAccounts, out payload, out header);
            if (what != null)
                return new RuleSet(ResultCode.OneCConnectionError, what);

            TaskObject to = new TaskObject(TaskKinds.GetPairing, header, payload, null);
            NamedBytes reply = ExporterBridge.implementation.ExecuteTask(to, scope);

            // из 1С
            if (reply.GetLabel() != null)
                return new RuleSet(ResultCode.OneCConnectionError, reply.GetLabel(), null, null);
            if (reply.GetPayload() == null)
                return new RuleSet(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString158(), null, null);
            RuleSet ret = null;
            try
            {
                using (MemoryStream ms = new MemoryStream(reply.GetPayload()))
                    using (BinaryReader br = new BinaryReader(ms))
                        ret = RuleSet.Deserialize(br);
            }
            catch (EndOfStreamException)
            {
                return new RuleSet(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString046(), null, null);
            }
            catch (IOException)
            {
                return new RuleSet(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString046(), null, null);
            }

            return ret;
        }
        /// <summary>
        /// Sends a DatedBlob as a GetPaymentOrders task and decodes the reply as a ColumnTable,
        /// using the same header and reply handling as SendExportTask.
        /// </summary>
        public static ColumnTable SendExportTaskWithResult(DatedBlob blob, SaveRecord save, ConnectionScope scope)
        {
            if (!ExporterBridge.initialized)
            {
                if (!save.GetProfile().IsConnected())
                    return new ColumnTable(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString101());
                string error = InitializeChannel();
                if (error != null)
                    return new ColumnTable(ResultCode.OneCConnectionError, error);
            }
            if (!ExporterBridge.initialized)
                return new ColumnTable(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString113());
            byte[] payload;
            using (MemoryStream ms = new MemoryStream())
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    // The blob writes itself through Save; the header still comes from the save
                    // record.
                    blob.Save(bw);
                    bw.Flush();
                    payload = ms.ToArray();
                }
            byte[] header;
            using (MemoryStream ms = new MemoryStream())
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    save.WriteTo(bw);
                    bw.Flush();
                    header = ms.ToArray();
                }
            TaskObject to = new TaskObject(TaskKinds.GetPaymentOrders, header, payload, null);
            NamedBytes reply = ExporterBridge.implementation.ExecuteTask(to, scope);

            // из 1С
            if (reply.GetLabel() != null)
                return new ColumnTable(ResultCode.OneCConnectionError, reply.GetLabel());
            if (reply.GetPayload() == null)
                return new ColumnTable(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString158());
            ColumnTable ret = null;
            try
            {
                using (MemoryStream ms = new MemoryStream(reply.GetPayload()))
                    using(BinaryReader br = new BinaryReader(ms))
                        ret = ColumnTable.Deserialize(br);
            }
            catch (EndOfStreamException)
            {
                return new ColumnTable(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString046());
            }
            catch (IOException)
            {
                return new ColumnTable(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString046());
            }

            return ret;
        }
        /// <summary>
        /// This method has no SaveRecord, so the lazy setup runs without the profile connection
        /// check. The task also carries a null header and a null scope.
        /// </summary>
        public static IntArrayRecord ExecuteDataTask(DataRequest request)
        {
            if (!ExporterBridge.initialized)
            {
                string error = InitializeChannel();
                if (error != null)
                    return new IntArrayRecord(ResultCode.OneCConnectionError, error, null);
            }
            if (!ExporterBridge.initialized)
                return new IntArrayRecord(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString113(), null);
            byte[] payload;
            using (MemoryStream ms = new MemoryStream())
                using(BinaryWriter bw = new BinaryWriter(ms))
                {
                    request.WriteTo(bw);
                    bw.Flush();
                    payload = ms.ToArray();
                }
            // GetCurrencyDeposits task whose only block is the request payload.
            TaskObject to = new TaskObject(TaskKinds.GetCurrencyDeposits, null, payload, null);
            NamedBytes reply = ExporterBridge.implementation.ExecuteTask(to, null);

            // из 1С
            if (reply.GetLabel() != null)
                return new IntArrayRecord(ResultCode.OneCConnectionError, reply.GetLabel(), null);
            if (reply.GetPayload() == null)
                return new IntArrayRecord(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString158(), null);
            // Error results here use the three-argument constructor with a trailing null, as do
            // those of the two methods after this one.
            IntArrayRecord ret = null;
            try
            {
                using (MemoryStream ms = new MemoryStream(reply.GetPayload()))
                    using(BinaryReader br = new BinaryReader(ms))
                        ret = IntArrayRecord.ReadFrom(br);
            }
            catch (EndOfStreamException)
            {
                return new IntArrayRecord(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString046(), null);
            }
            catch (IOException)
            {
                return new IntArrayRecord(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString046(), null);
            }

            return ret;
        }
        /// <summary>
        /// Follows the same header-less pattern as ExecuteDataTask, sending the record as a
        /// GetMetrics task and decoding the reply with EntryList.Load.
        /// </summary>
        public static EntryList ExecuteActionTask(KindRecord record)
        {
            if (!ExporterBridge.initialized)
            {
                string error = InitializeChannel();
                if (error != null)
                    return new EntryList(ResultCode.OneCConnectionError, error, null);
            }
            if (!ExporterBridge.initialized)
                return new EntryList(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString113(), null);
            byte[] payload;
            using (MemoryStream ms = new MemoryStream())
                using(BinaryWriter bw = new BinaryWriter(ms))
                {
                    record.WriteTo(bw);
                    bw.Flush();
                    payload = ms.ToArray();
                }
            TaskObject to = new TaskObject(TaskKinds.GetMetrics, null, payload, null);
            NamedBytes reply = ExporterBridge.implementation.ExecuteTask(to, null);

            // из 1С
            if (reply.GetLabel() != null)
                return new EntryList(ResultCode.OneCConnectionError, reply.GetLabel(), null);
            if (reply.GetPayload() == null)
                return new EntryList(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString158(), null);
            EntryList ret = null;
            try
            {
                using (MemoryStream ms = new MemoryStream(reply.GetPayload()))
                    using(BinaryReader br = new BinaryReader(ms))
                        ret = EntryList.Load(br);
            }
            catch (EndOfStreamException)
            {
                return new EntryList(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString046(), null);
            }
            catch (IOException)
            {
                return new EntryList(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString046(), null);
            }

            return ret;
        }
        /// <summary>
        /// Header-less task that first logs the account the process runs under, then sends the
        /// record and decodes the reply as a NameNode.
        /// </summary>
        public static NameNode ExecuteIdentityTask(ItemRecord3 record)
        {
            if (!ExporterBridge.initialized)
            {
                string error = InitializeChannel();
                if (error != null)
                    return new NameNode(ResultCode.OneCConnectionError, error, null);
            }
            if (!ExporterBridge.initialized)
                return new NameNode(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString113(), null);
            // Runs after the setup checks, so implementation is already assigned when LogMessage
            // is called. The account name is inserted into the LocalizedString145 format text.
            string userName = WindowsIdentity.GetCurrent().Name;
            ExporterBridge.implementation.LogMessage(string.Format(LocalizedStrings.LocalizedString145(), userName));
            byte[] payload;
            using (MemoryStream ms = new MemoryStream())
                using(BinaryWriter bw = new BinaryWriter(ms))
                {
                    record.WriteTo(bw);
                    bw.Flush();
                    payload = ms.ToArray();
                }
            // No header and no extra block; the record's bytes are the only content.
            TaskObject to = new TaskObject(TaskKinds.CheckReload1C, null, payload, null);
            NamedBytes reply = ExporterBridge.implementation.ExecuteTask(to, null);

            // из 1С
            if (reply.GetLabel() != null)
                return new NameNode(ResultCode.OneCConnectionError, reply.GetLabel(), null);
            if (reply.GetPayload() == null)
                return new NameNode(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString158(), null);
            // Uses the same label, null-payload and stream-exception handling as every other task
            // in this class.
            NameNode ret = null;
            try
            {
                using (MemoryStream ms = new MemoryStream(reply.GetPayload()))
                    using(BinaryReader br = new BinaryReader(ms))
                        ret = NameNode.Deserialize(br);
            }
            catch (EndOfStreamException)
            {
                return new NameNode(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString046(), null);
            }
            catch (IOException)
            {
                return new NameNode(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString046(), null);
            }

            return ret;
        }
    }
