/*
 * Turns raw MACS message bodies into typed message objects. The constructor fills a two-level
 * table keyed first by operating code and then by control byte. Each table entry lists message
 * types, each with a condition over source, destination, body and the current Interpretation.
 * Instantiate reads the two key bytes and keeps the types whose condition holds. It then builds an
 * acknowledge or unknown message, one typed message, or a wrapper holding several interpretations,
 * dropping instances whose body length is wrong. ApplyIntepretation sets the interpretation later
 * lookups use, and Clone deep-copies a built message along with any nested interpretations.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Sytavio.Sidekick.Diagnostics.Protocols.Macs.FoodPreparation
{
    /// <summary>
    /// Holds the lookup table in MessageType and the interpretation in MessageInterpretation. Both
    /// are read by every Instantiate call, so changing either one changes how later bodies are
    /// classified.
    /// </summary>
    public class Instantiator : IFoodPreparationInstantiator
    {
        /// <summary>
        /// Pairs a message type with the test that decides whether a body may be read as that type.
        /// Entries keep their registration order inside each list.
        /// </summary>
        public struct ConditionTypePair
        {
            public Type MessageType { get; set; }

            /// <summary>
            /// Takes source, destination, body and interpretation, in that order. Conditions that
            /// read body[0x02] throw IndexOutOfRangeException if the body is shorter than three
            /// bytes.
            /// </summary>
            public Func<byte, byte, byte[], Interpretation, bool> Condition { get; set; }
        }

        /// <summary>
        /// Outer key is the operating code and inner key is the control byte. For example, 0xf6
        /// then 0x03 yields the five ANC_READ reply variants.
        /// </summary>
        public Dictionary<byte, Dictionary<byte, List<ConditionTypePair>>> MessageType { get; set; }

        /// <summary>
        /// Null until ApplyIntepretation is called or the first lookup sets it to
        /// Interpretation.Normal.
        /// </summary>
        public Interpretation? MessageInterpretation { get; set; }

        /// <summary>
        /// The first AddType call also registers the custom memory types, so those are the first
        /// entries in the table. A condition that returns false keeps its type in the table, but
        /// FindCandidates never selects it.
        /// </summary>
        public Instantiator()
        {
            AddType(0x73, 0x03, typeof(ALARM_CODE_reply), (source, destination, body, interpr) => true);

            AddType(0x74, 0x03, typeof(OV_CTRL_STAT_reply), (source, destination, body, interpr) => true);

            AddType(0x45, 0x03, typeof(FACTORY_ALARM_reply), (source, destination, body, interpr) => false);
            // Two checks must both pass here: the body must be 7 bytes long and the source must be
            // one of the three listed bytes. The _ext variant differs only in needing 8 bytes, and
            // the ovenui variant needs 8 bytes from its own two sources.
            AddType(0x45, 0x03, typeof(FACTORY_ALARM_reply_hobui), (source, destination, body, interpr) => 
            {
                var expectedSources = new byte[] { 0x2C/*HOB_UI*/, 0x4C/*HOB_UI2*/, 0x6c/*UI*/ };
                return body.Length == 7 && expectedSources.Contains(source); 
            });
            AddType(0x45, 0x03, typeof(FACTORY_ALARM_reply_hobui_ext), (source, destination, body, interpr) => 
            {
                var expectedSources = new byte[] { 0x2C/*HOB_UI*/, 0x4C/*HOB_UI2*/, 0x6c/*UI*/ };
                return body.Length == 8 && expectedSources.Contains(source);
            });
            AddType(0x45, 0x03, typeof(FACTORY_ALARM_reply_ovenui), (source, destination, body, interpr) => 
            {
                var expectedSources = new byte[] { 0x2D/*OVEN_UI*/, 0x4D/*OVEN_UI2*/ };
                return body.Length == 8 && expectedSources.Contains(source);
            });

            AddType(0x45, 0x02, typeof(FACTORY_ALARM_request), (source, destination, body, interpr) => true);
            
            AddType(0x45, 0x00, typeof(FACTORY_ALARM_set), (source, destination, body, interpr) => true);

            AddType(0xf6, 0x02, typeof(ANC_READ_request), (source, destination, body, interpr) => true);

            // Each ANC_READ reply variant requires a different exact body length (6, 14, 15, 16 or
            // 17), so at most one can match. A 10-byte body matches none and falls to the
            // no-candidate branch.
            AddType(0xf6, 0x03, typeof(ANC_READ_reply), (source, destination, body, interpr) => 
            {
                return body.Length == 6;
            });
            AddType(0xf6, 0x03, typeof(ANC_READ_reply_ext), (source, destination, body, interpr) => 
            {
                return body.Length == 14;
            });
            AddType(0xf6, 0x03, typeof(ANC_READ_reply_new), (source, destination, body, interpr) => 
            {
                return body.Length == 15;
            });
            AddType(0xf6, 0x03, typeof(ANC_READ_reply_tiger), (source, destination, body, interpr) =>
            {
                return body.Length == 16;
            });
            AddType(0xf6, 0x03, typeof(ANC_READ_reply_tiger_new), (source, destination, body, interpr) =>
            {
                return body.Length == 17;
            });

            AddType(0x25, 0x03, typeof(HC_CTRL_STATUS_reply), (source, destination, body, interpr) => false);
            // Radiant needs an 11-byte body and induction needs a 7-byte body, so a single body
            // can match at most one of them.
            AddType(0x25, 0x03, typeof(HC_CTRL_STATUS_reply_radiant), (source, destination, body, interpr) => body.Length == 11);
            AddType(0x25, 0x03, typeof(HC_CTRL_STATUS_reply_induction), (source, destination, body, interpr) => body.Length == 7);

            AddType(0x2a, 0x00, typeof(HUI_LEV_COOK_CTRL_set), (source, destination, body, interpr) => true);

            AddType(0x6c, 0x03, typeof(MINUTE_TICK_reply), (source, destination, body, interpr) => true);

            AddType(0x1a, 0x02, typeof(Oven_Configuration_request), (source, destination, body, interpr) => true);

            AddType(0x1a, 0x03, typeof(Oven_Configuration_reply), (source, destination, body, interpr) => false);
            // The page byte body[0x02] picks the variant. A value of 0x02 matches both P3 and
            // P3V401, so those two become candidates together and go to FilterInterpretations.
            AddType(0x1a, 0x03, typeof(Oven_Configuration_reply_P1), (source, destination, body, interpr) => body[0x02] == 0x00);
            AddType(0x1a, 0x03, typeof(Oven_Configuration_reply_P2), (source, destination, body, interpr) => body[0x02] == 0x01);
            AddType(0x1a, 0x03, typeof(Oven_Configuration_reply_P3), (source, destination, body, interpr) => body[0x02] == 0x02);
            AddType(0x1a, 0x03, typeof(Oven_Configuration_reply_P3V401), (source, destination, body, interpr) => body[0x02] == 0x02);

            AddType(0xf0, 0x02, typeof(SW_ID_1_request), (source, destination, body, interpr) => true);
            // A 3-byte request matches both this entry and the always-true SW_ID_1_request, giving
            // two candidates. Any other length matches only the plain request.
            AddType(0xf0, 0x02, typeof(SW_ID_1_request_with_id), (source, destination, body, interpr) => body.Length == 0x03);
            AddType(0xf0, 0x03, typeof(SW_ID_1_reply), (source, destination, body, interpr) => true);
            AddType(0xf0, 0x03, typeof(SW_ID_1_reply_induction), (source, destination, body, interpr) => body.Length == 8);

            AddType(0xf1, 0x02, typeof(SW_ID_2_request), (source, destination, body, interpr) => true);
            
            AddType(0xf1, 0x02, typeof(SW_ID_2_request_with_id), (source, destination, body, interpr) => body.Length == 0x03);
            AddType(0xf1, 0x03, typeof(SW_ID_2_reply), (source, destination, body, interpr) => true);
            AddType(0xf1, 0x03, typeof(SW_ID_2_reply_induction), (source, destination, body, interpr) => body.Length == 8);

            // The two entries differ only in required length, 10 bytes versus 12 bytes.
            AddType(0x42, 0x00, typeof(FACTORY_TEST_LOAD_set), (source, destination, body, interpr) => body.Length == 10);
            AddType(0x42, 0x00, typeof(FACTORY_TEST_LOAD_set_induction), (source, destination, body, interpr) => body.Length == 12);
            
            AddType(0x44, 0x02, typeof(FACTORY_TEST_SENSOR_request), (source, destination, body, interpr) => true);
            AddType(0x44, 0x03, typeof(FACTORY_TEST_SENSOR_reply), (source, destination, body, interpr) => body.Length == 7);
            AddType(0x44, 0x03, typeof(FACTORY_TEST_SENSOR_reply_tiger), (source, destination, body, interpr) => body.Length == 9);

            AddType(0x21, 0x02, typeof(HC_CONFIG_request), (source, destination, body, interpr) => true);
            AddType(0x21, 0x03, typeof(HC_CONFIG_reply), (source, destination, body, interpr) => false);
            AddType(0x21, 0x03, typeof(HC_CONFIG_reply_RADIANT), (source, destination, body, interpr) => false);
            AddType(0x21, 0x03, typeof(HC_CONFIG_reply_INDUCTION), (source, destination, body, interpr) => false);
            // body[0x02] values 0x00 to 0x06 select radiant variants 1 to 7, and 0x21 to 0x24
            // select induction variants 1 to 4. Any other value leaves no candidate under these
            // keys.
            AddType(0x21, 0x03, typeof(HC_CONFIG_reply_RADIANT_1), (source, destination, body, interpr) => body[0x02] == 0x00);
            AddType(0x21, 0x03, typeof(HC_CONFIG_reply_RADIANT_2), (source, destination, body, interpr) => body[0x02] == 0x01);
            AddType(0x21, 0x03, typeof(HC_CONFIG_reply_RADIANT_3), (source, destination, body, interpr) => body[0x02] == 0x02);
            AddType(0x21, 0x03, typeof(HC_CONFIG_reply_RADIANT_4), (source, destination, body, interpr) => body[0x02] == 0x03);
            AddType(0x21, 0x03, typeof(HC_CONFIG_reply_RADIANT_5), (source, destination, body, interpr) => body[0x02] == 0x04);
            AddType(0x21, 0x03, typeof(HC_CONFIG_reply_RADIANT_6), (source, destination, body, interpr) => body[0x02] == 0x05);
            AddType(0x21, 0x03, typeof(HC_CONFIG_reply_RADIANT_7), (source, destination, body, interpr) => body[0x02] == 0x06);
            AddType(0x21, 0x03, typeof(HC_CONFIG_reply_INDUCTION_1), (source, destination, body, interpr) => body[0x02] == 0x21);
            AddType(0x21, 0x03, typeof(HC_CONFIG_reply_INDUCTION_2), (source, destination, body, interpr) => body[0x02] == 0x22);
            AddType(0x21, 0x03, typeof(HC_CONFIG_reply_INDUCTION_3), (source, destination, body, interpr) => body[0x02] == 0x23);
            AddType(0x21, 0x03, typeof(HC_CONFIG_reply_INDUCTION_4), (source, destination, body, interpr) => body[0x02] == 0x24);

            // Set messages use the same body[0x02] values as the induction replies above, 0x21 to
            // 0x24.
            AddType(0x21, 0x00, typeof(HC_CONFIG_set_INDUCTION_1_PC1), (source, destination, body, interpr) => body[0x02] == 0x21);
            AddType(0x21, 0x00, typeof(HC_CONFIG_set_INDUCTION_2_PC1), (source, destination, body, interpr) => body[0x02] == 0x22);
            AddType(0x21, 0x00, typeof(HC_CONFIG_set_INDUCTION_3_PC1), (source, destination, body, interpr) => body[0x02] == 0x23);
            AddType(0x21, 0x00, typeof(HC_CONFIG_set_INDUCTION_4_PC1), (source, destination, body, interpr) => body[0x02] == 0x24);
            
            AddType(0xf2, 0x02, typeof(MEMORY_request), (source, destination, body, interpr) => true);
            AddType(0xf2, 0x01, typeof(MEMORY_result), (source, destination, body, interpr) => true);

            // All three conditions always hold, so every such body yields three candidates. Only
            // the CorrectBodyLength check in FilterInterpretations separates them.
            AddType(0x1c, 0x00, typeof(Oven_Function_set), (source, destination, body, interpr) => true);
            AddType(0x1c, 0x00, typeof(Oven_Function_set_New), (source, destination, body, interpr) => true);
            AddType(0x1c, 0x00, typeof(Oven_Function_set_Old), (source, destination, body, interpr) => true);

            AddType(0x31, 0x00, typeof(AV_HC_POWER_set), (source, destination, body, interpr) => true);

            AddType(0xdb, 0x03, typeof(DEBUG_STATUS_reply), (source, destination, body, interpr) => false);
            // Like HC_CONFIG, the variant is chosen by the value of body[0x02].
            AddType(0xdb, 0x03, typeof(DEBUG_STATUS_reply_POB_info_1), (source, destination, body, interpr) => body[0x02] == 0x01);
            AddType(0xdb, 0x03, typeof(DEBUG_STATUS_reply_POB_info_2), (source, destination, body, interpr) => body[0x02] == 0x02);
            AddType(0xdb, 0x02, typeof(DEBUG_STATUS_request), (source, destination, body, interpr) => true);
            
            AddType(0x20, 0x02, typeof(HOB_ALARM_request), (source, destination, body, interpr) => true);
            AddType(0x20, 0x03, typeof(HOB_ALARM_reply_ALARM), (source, destination, body, interpr) => true);
        }

        /// <summary>
        /// Finding candidates has a side effect: it may set MessageInterpretation to Normal before
        /// the conditions are tested.
        /// </summary>
        public MacsMessage Instantiate(byte source, byte destination, byte[] body, double timestamp)
        {
            var candidates = FindCandidates(source, destination, body);
            
            return ExecuteInstantiation(source, destination, body, candidates, timestamp);
        }

        /// <summary>
        /// Turns the candidate list into a message. Whichever branch runs, the result always
        /// receives source, destination and timestamp before it is returned.
        /// </summary>
        private static MacsMessage ExecuteInstantiation(byte source, byte destination, byte[] body, List<ConditionTypePair> candidates, double timestamp)
        {
            MacsMessage result = null;

            switch (candidates.Count)
            {
                case 0:
                    // With no candidates, a body longer than the control index becomes
                    // MessageUnknown. A shorter body becomes MessageAcknowledge.
                    if (body.Length > MacsMessage.ControlIndex)
                    {
                        result = new MessageUnknown(body);
                    }
                    else
                    {
                        result = new MessageAcknowledge(body);
                    }
                    break;
                case 1:
                    // A single candidate is built straight from the caller's array, without a
                    // copy. CreateInstance may still replace it with MessageWithWrongBodyLegth.
                    result = CreateInstance(candidates.First().MessageType, body);
                    break;
                default:
                    {
                        // With two or more candidates, the filter returns at least one message. If
                        // all candidates have the wrong length, it returns all of them.
                        var messages = FilterInterpretations(candidates, body, source, destination);

                        if (messages.Count > 1)
                        {
                            // For example, an Oven_Configuration reply with page 0x02 ends up here
                            // when both P3 and P3V401 accept the body length.
                            result = new MessageWithMultipleInterpretation(body) { Messages = messages };
                        }
                        else if (messages.Count == 1)
                        {
                            result = messages[0];
                        }
                        else
                        {
                            result = new MessageUnknown(body);
                        }
                    }
                    break;
            }

            SetSourceDestination(source, destination, result);
            result.TimeStamp = timestamp;

            return result;
        }

        /// <summary>
        /// The type is rebuilt from a copy of the body. Source, destination and timestamp are
        /// copied over, and then any nested interpretations are cloned recursively.
        /// </summary>
        public MacsMessage Clone(MacsMessage message)
        {
            var result = CreateInstance(message.GetType(), GetClonedBody(message.Body));
            result.Source = message.Source;
            result.Destination = message.Destination;
            result.TimeStamp = message.TimeStamp;

            CloneMultipleInterpretations(message, result);

            return result;
        }

        /// <summary>
        /// Affects only the calls to FindCandidates that come after it. Among the conditions
        /// registered here, only the MEMORY reply ones read the value.
        /// </summary>
        public void ApplyIntepretation(Interpretation interpretation)
        {
            this.MessageInterpretation = interpretation;
        }

        private void CloneMultipleInterpretations(MacsMessage message, MacsMessage result)
        {
            if (message is MessageWithMultipleInterpretation)
            {
                var multMessage = message as MessageWithMultipleInterpretation;
                var newMessage = result as MessageWithMultipleInterpretation;

                foreach (var item in multMessage.Messages)
                {
                    // Each inner message is cloned through Clone, so a wrapper nested inside a
                    // wrapper is copied all the way down.
                    newMessage.Messages.Add(this.Clone(item));
                }
            }
        }

        /// <summary>
        /// Builds one message per candidate, then keeps only those whose body length was accepted.
        /// If every candidate failed the length check, it returns all of them as
        /// MessageWithWrongBodyLegth instances.
        /// </summary>
        private static List<MacsMessage> FilterInterpretations(List<ConditionTypePair> candidates, byte[] body, byte source, byte destination)
        {
            var result = new List<MacsMessage>();
            foreach (var item in candidates)
            {
                // Each candidate gets its own copy of the body, so no two instances share one
                // array.
                var newBody = GetClonedBody(body);
                var msg = CreateInstance(item.MessageType, newBody);
                SetSourceDestination(source, destination, msg);

                result.Add(msg);
            }

            // This deferred query is enumerated twice, once by Any and once by the List
            // constructor.
            var withoutIncorrectLenth = from m in result
                                        where !(m is MessageWithWrongBodyLegth)
                                        select m;

            if (withoutIncorrectLenth.Any())
            {
                return new List<MacsMessage>(withoutIncorrectLenth);
            }

            return result;
        }

        /// <summary>
        /// Makes a copy of the same length with the same bytes, so changing the copy leaves the
        /// original unchanged.
        /// </summary>
        private static byte[] GetClonedBody(byte[] body)
        {
            var result = new byte[body.Length];
            body.CopyTo(result, 0);

            return result;
        }

        private static MacsMessage CreateInstance(Type type, byte[] body)
        {
            // The type must derive from MacsMessage and have a constructor that accepts the body
            // array.
            var result = Activator.CreateInstance(type, body) as MacsMessage;
            // A message that reports the wrong body length is replaced by
            // MessageWithWrongBodyLegth, which wraps the same array.
            if (!result.CorrectBodyLength)
            {
                result = new MessageWithWrongBodyLegth(body);
            }

            return result;
        }
        
        private static void SetSourceDestination(byte source, byte destination, MacsMessage result)
        {
            result.Source = source;
            result.Destination = destination;
        }

        /// <summary>
        /// Returns entries in their registration order, keeping those whose condition holds. The
        /// list is empty when the body is too short or when the opcode and control pair is not
        /// registered.
        /// </summary>
        private List<ConditionTypePair> FindCandidates(byte source, byte destination, byte[] body)
        {
            var candidates = new List<ConditionTypePair>();
            // Builds a base message from the raw body so that the operating code and control byte
            // can be read through its properties.
            var baseMessage = new MacsMessage(body);

            if (baseMessage.Length > MacsMessage.ControlIndex)
            {
                var opCode = baseMessage.OperatingCode;
                var operation = baseMessage.Control;

                // Both levels are checked before indexing, because indexing a Dictionary with a
                // missing key throws KeyNotFoundException.
                if (MessageType.Keys.Contains(opCode) && MessageType[opCode].Keys.Contains(operation))
                {
                    var values = MessageType[opCode][operation];

                    // Null is replaced with Normal and stored, so every later call also sees
                    // Normal unless ApplyIntepretation changes it.
                    if (MessageInterpretation == null)
                    {
                        MessageInterpretation = Interpretation.Normal;
                    }

                    foreach (var item in values)
                    {
                        // Each condition gets the original body array, not a copy.
                        if (item.Condition(source, destination, body, MessageInterpretation.Value))
                        {
                            candidates.Add(item);
                        }
                    }
                }
            }

            return candidates;
        }

        /// <summary>
        /// Creates the outer and inner containers on demand and appends to the end of the list, so
        /// the order of registration is the order of candidates.
        /// </summary>
        private void AddType(byte opCode, byte operation, Type type, Func<byte, byte, byte[], Interpretation, bool> condition)
        {
            // On the first call the table is created before AddCustomMessageTypes runs. Its nested
            // AddType calls then find a non-null table and do not recurse again.
            if (this.MessageType == null)
            {
                this.MessageType = new Dictionary<byte, Dictionary<byte, List<ConditionTypePair>>>();

                this.AddCustomMessageTypes();
            }

            if (!this.MessageType.Keys.Contains(opCode))
            {
                this.MessageType[opCode] = new Dictionary<byte, List<ConditionTypePair>>();
            }

            if (!this.MessageType[opCode].Keys.Contains(operation))
            {
                this.MessageType[opCode][operation] = new List<ConditionTypePair>();
            }

            this.MessageType[opCode][operation].Add(new ConditionTypePair { Condition = condition, MessageType = type });
        }

        private void AddCustomMessageTypes()
        {
            this.AddMemoryReply();
        }

        private void AddMemoryReply()
        {
            // Under Interpretation.Tiger, a reply from source 0x24, 0x44 or 0x64 is rejected here
            // and accepted by the tiger variant below. Every other case is accepted here, so
            // exactly one of the two matches.
            AddType(0xf2, 0x03, typeof(Custom.MEMORY_reply), (source, destination, body, interpr) => 
            {
                if (interpr != Interpretation.Tiger)
                {
                    return true;
                }

                switch (source)
                {
                    case 0x24:
                    case 0x44:
                    case 0x64:
                        return false;
                    default:
                        return true;
                }
                
            });

            // Accepts only the Tiger interpretation with a source of 0x24, 0x44 or 0x64. For
            // example, source 0x44 under Tiger selects this type, while source 0x44 under Normal
            // selects MEMORY_reply.
            AddType(0xf2, 0x03, typeof(Custom.MEMORY_reply_tiger), (source, destination, body, interpr) =>
            {
                if (interpr != Interpretation.Tiger)
                {
                    return false;
                }

                switch (source)
                {
                    case 0x24:
                    case 0x44:
                    case 0x64:
                        return true;
                    default:
                        return false;
                }
            });

            // Registered under control byte 0x30, unlike the other MEMORY entries, which use 0x01,
            // 0x02 and 0x03.
            AddType(0xf2, 0x30, typeof(Custom.MEMORY_set), (source, destination, body, interpr) => true);
        }
    }
}
