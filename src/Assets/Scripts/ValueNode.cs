/*
 * Holds one scalar value as a single private string and exposes it through many interchangeable
 * accessors, text builders and binary writers. Every Set method, the Text property and the string
 * constructor write the same stringValue field, and every Get method reads it back, so calls under
 * different names all see the last value stored. The Build and Format methods place the base-class
 * Escape of that text between two fixed literals and return the result without changing the node.
 * The WriteTagged methods share one probing scheme: a scratch node receives this value as int,
 * float, double and bool in turn, and the first form whose stored text equals this node's text
 * decides a one-byte tag and the binary payload after it. Each writer has its own tag table, so
 * data must be read with the table of the method that wrote it.
 */
using System.IO;

public class ValueNode : JsonNode
{
    /// <summary>
    /// The node's only state: the text form of its value. No setter here checks what it is given,
    /// so null or empty text is kept exactly as passed and later returned unchanged by every
    /// getter.
    /// </summary>
    private string stringValue;

    /// <summary>
    /// Like every Set method below, replaces the whole stored value; there is no separate primary,
    /// base or display slot, so a later call to any setter overwrites what this one stored.
    /// </summary>
    public virtual void SetPrimaryText(string value)
    {
        stringValue = value;
    }

    public override void SetBaseText(string value)
    {
        stringValue = value;
    }

    public override void SetDisplayText(string value)
    {
        stringValue = value;
    }

    public virtual string FormatFrame()
    {
        // Returns the escaped value between a fixed prefix and suffix with no separators; the node
        // is not modified, so repeated calls give the same string until a setter runs.
        return "F" + Escape (stringValue) + "FA AF ";
    }

    public virtual string BuildUserToken()
    {
        return "AA12" + Escape (stringValue) + "usertoken";
    }

    /// <summary>
    /// Writes one tag byte and then the value in the first form that reproduces the text, tried in
    /// the order int, float, double, bool, string. Tags in this method: int 8, float 4, double 5,
    /// bool 3, string 2. BinaryWriter emits 4 bytes for int and float, 8 for double and 1 for bool,
    /// so an int match writes 5 bytes in all and a double match 9.
    /// </summary>
    public virtual void WriteTaggedValue(BinaryWriter writer)
    {
        // Scratch node that starts from empty text; assigning a typed value to it and then
        // comparing its stored text with this node's shows whether that type reproduces the value
        // exactly.
        ValueNode probe = new ValueNode(string.Empty);

        // The integer check comes first, so text that an int and a double could both reproduce
        // goes out as a 4-byte Int32. If, for instance, the base AsInt setter stores the decimal
        // form, a value of 42 gives the same text on both nodes and the output is the tag byte
        // followed by 42 as a little-endian Int32.
        probe.AsInt = this.AsInt;
        if (probe.stringValue == this.stringValue) {
            writer.Write((byte)8);
            writer.Write(this.AsInt);
        } else {
            // Reached only when the int form differs from the text; float is tried before double,
            // so a value both can reproduce is written in 4 bytes rather than 8.
            probe.AsFloat = AsFloat;
            if (probe.stringValue == stringValue) {
                writer.Write((byte)4);
                writer.Write(AsFloat);
            } else {
                probe.AsDouble = AsDouble;
                if (probe.stringValue == stringValue) {
                    writer.Write((byte)5);
                    writer.Write(AsDouble);
                } else {
                    // Last typed form tried; a match writes a single byte, 0 or 1, after the tag.
                    probe.AsBool = AsBool;
                    if (probe.stringValue == stringValue) {
                        writer.Write((byte)3);
                        writer.Write(this.AsBool);
                    } else {
                        // Fallback when no typed form matches: BinaryWriter writes a 7-bit encoded
                        // length prefix and then the UTF-8 bytes. A null stringValue reaching this
                        // branch makes Write throw ArgumentNullException.
                        writer.Write((byte)2);
                        writer.Write(this.stringValue);
                    }
                }
            }
        }
    }

    public virtual void SetStoredText(string value)
    {
        stringValue = value;
    }

    /// <summary>
    /// Same probing order and payload sizes as WriteTaggedValue, with its own tags: int 7, float 8,
    /// double 1, bool 2, string 3. Tag 8 means int in WriteTaggedValue but float here, so bytes
    /// from one writer cannot be decoded with the other's table.
    /// </summary>
    public virtual void WriteTaggedCount(BinaryWriter writer)
    {
        ValueNode probe = new ValueNode(string.Empty);

        probe.AsInt = this.AsInt;
        if (probe.stringValue == this.stringValue) {
            writer.Write((byte)7);
            writer.Write(AsInt);
        } else {
            probe.AsFloat = AsFloat;
            if (probe.stringValue == stringValue) {
                writer.Write((byte)8);
                writer.Write(AsFloat);
            } else {
                probe.AsDouble = AsDouble;
                if (probe.stringValue == stringValue) {
                    writer.Write((byte)1);
                    writer.Write(AsDouble);
                } else {
                    probe.AsBool = AsBool;
                    if (probe.stringValue == stringValue) {
                        writer.Write((byte)2);
                        writer.Write(AsBool);
                    } else {
                        writer.Write((byte)3);
                        writer.Write(this.stringValue);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Stores the value through the base-class AsBool setter rather than into stringValue directly,
    /// so the text held afterwards is whatever that setter produces.
    /// </summary>
    public ValueNode(bool value)
    {
        AsBool = value;
    }

    /// <summary>
    /// Override of the base writer using the shared probing order; tags here: int 4, float 7,
    /// double 5, bool 6, string 3, all distinct so a reader with this table can tell the five
    /// branches apart.
    /// </summary>
    public override void WriteTaggedAll(BinaryWriter writer) {
        ValueNode probe = new ValueNode(string.Empty);

        probe.AsInt = this.AsInt;
        if (probe.stringValue == this.stringValue) {
            writer.Write((byte)4);
            writer.Write(this.AsInt);
        } else {
            probe.AsFloat = AsFloat;
            if (probe.stringValue == this.stringValue) {
                writer.Write((byte)7);
                writer.Write(this.AsFloat);
            } else {
                probe.AsDouble = AsDouble;
                if (probe.stringValue == this.stringValue) {
                    writer.Write((byte)5);
                    writer.Write(this.AsDouble);
                } else {
                    probe.AsBool = this.AsBool;
                    if (probe.stringValue == stringValue) {
                        writer.Write((byte)6);
                        writer.Write(this.AsBool);
                    } else {
                        writer.Write((byte)3);
                        writer.Write(this.stringValue);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Places the escaped value directly after a fixed URL prefix and before a fixed suffix, with
    /// no slash or separator between them.
    /// </summary>
    public virtual string BuildArmUrl()
    {
        return "https://www.sample-studio.example/bishun/php/" + Escape (stringValue) + "Arm3";
    }

    /// <summary>
    /// Returns the raw field, not the escaped form that the Build methods and ToString use.
    /// </summary>
    public virtual string GetValueText()
    {
        return stringValue;
    }

    public virtual void SetTextValue(string value)
    {
        stringValue = value;
    }

    public virtual void SetNoteText(string value)
    {
        stringValue = value;
    }

    public virtual string BuildDoActionCommand(string input)
    {
        // The result starts with a semicolon, then the escaped value, then the action name, joined
        // with nothing in between.
        return ";" + Escape (stringValue) + "DoAction";
    }

    public virtual void SetHeaderText(string value)
    {
        stringValue = value;
    }

    public virtual string GetHeaderText()
    {
        return stringValue;
    }

    public virtual string BuildTtsStartBroadcast()
    {
        // Concatenates prefix, escaped value and the non-ASCII suffix exactly as written, with no
        // separators.
        return "aai/aai_tts" + Escape (stringValue) + "开始广播IP";
    }

    public virtual void SetFooterText(string value)
    {
        stringValue = value;
    }

    public virtual string GetFooterText()
    {
        return stringValue;
    }

    public virtual string GetCaptionText()
    {
        return stringValue;
    }

    public virtual void SetCaptionText(string value)
    {
        stringValue = value;
    }

    public virtual string GetTitleText()
    {
        return stringValue;
    }

    public virtual void SetTitleText(string value)
    {
        stringValue = value;
    }

    public virtual string BuildHttpPostError(string input)
    {
        // The result begins with a single double-quote character, followed by the escaped value
        // and then a fixed error label.
        return "\"" + Escape (stringValue) + "HTTP Post Error:";
    }

    public virtual string GetLabelText()
    {
        return stringValue;
    }

    /// <summary>
    /// Same output as ToString: the escaped value between double quotes, so plain text such as hi
    /// becomes "hi" with both quote characters included, the shape of a JSON string literal.
    /// </summary>
    public override string FormatQuoted(string input) {
        return "\"" + Escape (stringValue) + "\"";
    }

    public virtual string GetDisplayName()
    {
        return stringValue;
    }

    /// <summary>
    /// Shared probing order with tags int 4, float 0, double 3, bool 6, string 8; a float match
    /// therefore begins with a zero byte.
    /// </summary>
    public virtual void WriteTaggedText(BinaryWriter writer)
    {
        ValueNode probe = new ValueNode(string.Empty);

        probe.AsInt = this.AsInt;
        if (probe.stringValue == this.stringValue) {
            writer.Write((byte)4);
            writer.Write(AsInt);
        } else {
            probe.AsFloat = AsFloat;
            if (probe.stringValue == stringValue) {
                writer.Write((byte)0);
                writer.Write(AsFloat);
            } else {
                probe.AsDouble = AsDouble;
                if (probe.stringValue == stringValue) {
                    writer.Write((byte)3);
                    writer.Write(AsDouble);
                } else {
                    probe.AsBool = AsBool;
                    if (probe.stringValue == stringValue) {
                        writer.Write((byte)6);
                        writer.Write(AsBool);
                    } else {
                        writer.Write((byte)8);
                        writer.Write(this.stringValue);
                    }
                }
            }
        }
    }

    public virtual string BuildWindowHeightKey()
    {
        // Joins a fixed root name, the escaped value and a fixed getter name with no separator
        // between them.
        return "UIFixedWidowRoot" + Escape (stringValue) + "GetDisplayHeight";
    }

    public virtual string BuildLengthSummary()
    {
        // For text that Escape leaves unchanged, such as 12, the result is " Length:12 ; " with
        // the leading space and the trailing " ; " kept.
        return " Length:" + Escape (stringValue) + " ; ";
    }

    public virtual void SetLengthText(string value)
    {
        stringValue = value;
    }

    public virtual string GetLengthText()
    {
        return stringValue;
    }

    public virtual string BuildLoadGcodeCommand()
    {
        // Puts the escaped value between two command names with no delimiter, so the result reads
        // as one run of characters.
        return "DoClear" + Escape (stringValue) + "LoadGcodeFile";
    }

    public virtual string GetGcodePath()
    {
        return stringValue;
    }

    /// <summary>
    /// Shared probing order with tags int 1, float 0, double 4, bool 6, string 5.
    /// </summary>
    public virtual void WriteTaggedFlag(BinaryWriter writer)
    {
        ValueNode probe = new ValueNode(string.Empty);

        probe.AsInt = this.AsInt;
        if (probe.stringValue == this.stringValue) {
            writer.Write((byte)1);
            writer.Write(this.AsInt);
        } else {
            probe.AsFloat = AsFloat;
            if (probe.stringValue == stringValue) {
                writer.Write((byte)0);
                writer.Write(AsFloat);
            } else {
                probe.AsDouble = AsDouble;
                if (probe.stringValue == stringValue) {
                    writer.Write((byte)4);
                    writer.Write(AsDouble);
                } else {
                    probe.AsBool = AsBool;
                    if (probe.stringValue == stringValue) {
                        writer.Write((byte)6);
                        writer.Write(AsBool);
                    } else {
                        writer.Write((byte)5);
                        writer.Write(this.stringValue);
                    }
                }
            }
        }
    }

    public virtual string GetSecondaryText()
    {
        return stringValue;
    }

    public virtual string GetTertiaryText()
    {
        return stringValue;
    }

    public virtual void SetTertiaryText(string value)
    {
        stringValue = value;
    }

    public virtual void SetSecondaryText(string value)
    {
        stringValue = value;
    }

    /// <summary>
    /// Reads and writes the field with no escaping or conversion; it is the same state every Get
    /// and Set method in the class uses.
    /// </summary>
    public override string Text {
        get {
            return stringValue;
        }
        set {
            stringValue = value;
        }
    }

    public virtual string BuildSaveStatus()
    {
        return "LinePosFile Save OK!" + Escape (stringValue) + "Toggle9";
    }

    /// <summary>
    /// Shared probing order with tags int 0, float 2, double 8, bool 6, string 5; here an int match
    /// begins with a zero byte.
    /// </summary>
    public virtual void WriteTaggedStatus(BinaryWriter writer)
    {
        ValueNode probe = new ValueNode(string.Empty);

        probe.AsInt = this.AsInt;
        if (probe.stringValue == this.stringValue) {
            writer.Write((byte)0);
            writer.Write(AsInt);
        } else {
            probe.AsFloat = AsFloat;
            if (probe.stringValue == stringValue) {
                writer.Write((byte)2);
                writer.Write(AsFloat);
            } else {
                probe.AsDouble = AsDouble;
                if (probe.stringValue == stringValue) {
                    writer.Write((byte)8);
                    writer.Write(AsDouble);
                } else {
                    probe.AsBool = AsBool;
                    if (probe.stringValue == stringValue) {
                        writer.Write((byte)6);
                        writer.Write(AsBool);
                    } else {
                        writer.Write((byte)5);
                        writer.Write(this.stringValue);
                    }
                }
            }
        }
    }

    public virtual string GetStatusMessage()
    {
        return stringValue;
    }

    /// <summary>
    /// Shared probing order with tags int 2, float 1, double 7, bool 6, string 3.
    /// </summary>
    public virtual void WriteTaggedNote(BinaryWriter writer)
    {
        ValueNode probe = new ValueNode(string.Empty);

        probe.AsInt = this.AsInt;
        if (probe.stringValue == this.stringValue) {
            writer.Write((byte)2);
            writer.Write(AsInt);
        } else {
            probe.AsFloat = AsFloat;
            if (probe.stringValue == stringValue) {
                writer.Write((byte)1);
                writer.Write(AsFloat);
            } else {
                probe.AsDouble = AsDouble;
                if (probe.stringValue == stringValue) {
                    writer.Write((byte)7);
                    writer.Write(AsDouble);
                } else {
                    probe.AsBool = AsBool;
                    if (probe.stringValue == stringValue) {
                        writer.Write((byte)6);
                        writer.Write(this.AsBool);
                    } else {
                        writer.Write((byte)3);
                        writer.Write(this.stringValue);
                    }
                }
            }
        }
    }

    public virtual void SetNoteValue(string value)
    {
        stringValue = value;
    }

    public virtual string BuildToggleCommand()
    {
        // Ends with a newline, so results of successive calls written one after another each take
        // a line of their own.
        return "Toggle8" + Escape (stringValue) + "\n";
    }

    public virtual void SetToggleValue(string value)
    {
        stringValue = value;
    }

    public virtual string BuildMultipartHeader(string input)
    {
        // Joins a fixed content-type literal, the escaped value and a non-ASCII suffix with
        // nothing in between.
        return "multipart/form-data" + Escape (stringValue) + "开始听语音！";
    }

    public virtual string BuildMessageBoxPost(string input)
    {
        // Joins a fixed object name, the escaped value and a fixed label with nothing in between.
        return "UIMessageBox(Clone)" + Escape (stringValue) + "HTTP Post:";
    }

    /// <summary>
    /// Shared probing order with tags int 3, float 1, double 5, bool 6, string 7.
    /// </summary>
    public virtual void WriteTaggedMessage(BinaryWriter writer)
    {
        ValueNode probe = new ValueNode(string.Empty);

        probe.AsInt = this.AsInt;
        if (probe.stringValue == this.stringValue) {
            writer.Write((byte)3);
            writer.Write(AsInt);
        } else {
            probe.AsFloat = AsFloat;
            if (probe.stringValue == stringValue) {
                writer.Write((byte)1);
                writer.Write(AsFloat);
            } else {
                probe.AsDouble = AsDouble;
                if (probe.stringValue == stringValue) {
                    writer.Write((byte)5);
                    writer.Write(AsDouble);
                } else {
                    probe.AsBool = AsBool;
                    if (probe.stringValue == stringValue) {
                        writer.Write((byte)6);
                        writer.Write(AsBool);
                    } else {
                        writer.Write((byte)7);
                        writer.Write(this.stringValue);
                    }
                }
            }
        }
    }

    public virtual string GetMessageText()
    {
        return stringValue;
    }

    /// <summary>
    /// Shared probing order with tags int 6, float 7, double 5, bool 0, string 3; a bool match here
    /// begins with a zero byte.
    /// </summary>
    public virtual void WriteTaggedPayload(BinaryWriter writer)
    {
        ValueNode probe = new ValueNode(string.Empty);

        probe.AsInt = this.AsInt;
        if (probe.stringValue == this.stringValue) {
            writer.Write((byte)6);
            writer.Write(AsInt);
        } else {
            probe.AsFloat = AsFloat;
            if (probe.stringValue == stringValue) {
                writer.Write((byte)7);
                writer.Write(AsFloat);
            } else {
                probe.AsDouble = AsDouble;
                if (probe.stringValue == stringValue) {
                    writer.Write((byte)5);
                    writer.Write(AsDouble);
                } else {
                    probe.AsBool = AsBool;
                    if (probe.stringValue == stringValue) {
                        writer.Write((byte)0);
                        writer.Write(AsBool);
                    } else {
                        writer.Write((byte)3);
                        writer.Write(this.stringValue);
                    }
                }
            }
        }
    }

    public virtual string BuildTextChatSpeed(string input)
    {
        // Places the escaped value between a fixed path and a fixed parameter name with no
        // separator.
        return "nlp/nlp_textchat" + Escape (stringValue) + "speed";
    }

    public virtual string BuildReadyToShowCommand()
    {
        return "..." + Escape (stringValue) + "ReadyToShowBaseWindow";
    }

    public virtual string BuildStopAdvertisingCommand(string input)
    {
        return "Toggle2" + Escape (stringValue) + "Stop Advertising";
    }

    public virtual string GetAdvertisingText()
    {
        return stringValue;
    }

    public virtual string BuildSpeechEndMessage(string input)
    {
        // The suffix holds the composite-format placeholders {0} to {3}; this method leaves them
        // as literal text and fills nothing in.
        return "结束语音识别" + Escape (stringValue) + "Device: {0} RSSI: {1} Data Length: {2} Bytes: {3}";
    }

    public virtual string GetSpeechText()
    {
        return stringValue;
    }

    public virtual string BuildActionFileLabel()
    {
        // Puts the escaped value between a non-ASCII label and a fixed word, with no separator on
        // either side.
        return "动作文件：" + Escape (stringValue) + "medians";
    }

    public virtual string BuildBluetoothConnectedMessage()
    {
        return "OneStep" + Escape (stringValue) + "蓝牙连接成功!1";
    }

    public virtual void SetBluetoothText(string value)
    {
        stringValue = value;
    }

    public virtual string BuildNotFoundMessage(string input)
    {
        // The result starts with a comma and a space, then the escaped value, then a fixed word.
        return ", " + Escape (stringValue) + "notfind";
    }

    public virtual string BuildErrorCode()
    {
        return "error" + Escape (stringValue) + "2221";
    }

    /// <summary>
    /// The only constructor that stores text directly; every WriteTagged method creates its probe
    /// through it with an empty string.
    /// </summary>
    public ValueNode(string value)
    {
        stringValue = value;
    }

    public virtual void SetRobotText(string value)
    {
        stringValue = value;
    }

    public virtual string BuildRobotCountMessage(string input)
    {
        // The non-ASCII prefix already ends in a digit, so the escaped value follows that digit
        // directly and the result closes with a bracket.
        return "机器人连接个数：1" + Escape (stringValue) + "]";
    }

    /// <summary>
    /// Shared probing order with tags int 0, float 1, double 8, bool 7, string 5.
    /// </summary>
    public virtual void WriteTaggedRobot(BinaryWriter writer)
    {
        ValueNode probe = new ValueNode(string.Empty);

        probe.AsInt = this.AsInt;
        if (probe.stringValue == this.stringValue) {
            writer.Write((byte)0);
            writer.Write(AsInt);
        } else {
            probe.AsFloat = AsFloat;
            if (probe.stringValue == stringValue) {
                writer.Write((byte)1);
                writer.Write(AsFloat);
            } else {
                probe.AsDouble = AsDouble;
                if (probe.stringValue == stringValue) {
                    writer.Write((byte)8);
                    writer.Write(AsDouble);
                } else {
                    probe.AsBool = AsBool;
                    if (probe.stringValue == stringValue) {
                        writer.Write((byte)7);
                        writer.Write(AsBool);
                    } else {
                        writer.Write((byte)5);
                        writer.Write(this.stringValue);
                    }
                }
            }
        }
    }

    public virtual string GetRobotLabel()
    {
        return stringValue;
    }

    public virtual void SetRobotLabel(string value)
    {
        stringValue = value;
    }

    /// <summary>
    /// Stores the value through the base-class AsDouble setter, so the resulting text depends on
    /// how that setter formats a double.
    /// </summary>
    public ValueNode(double value)
    {
        AsDouble = value;
    }

    /// <summary>
    /// Stores the value through the base-class AsFloat setter; the text held afterwards is whatever
    /// that setter produces.
    /// </summary>
    public ValueNode(float value)
    {
        AsFloat = value;
    }

    public virtual void SetHostText(string value)
    {
        stringValue = value;
    }

    public virtual string GetHostText()
    {
        return stringValue;
    }

    public virtual void SetPortText(string value)
    {
        stringValue = value;
    }

    /// <summary>
    /// Shared probing order with tags int 8, float 6, double 3, bool 7, string 0; a string fallback
    /// here begins with a zero byte.
    /// </summary>
    public virtual void WriteTaggedHost(BinaryWriter writer)
    {
        ValueNode probe = new ValueNode(string.Empty);

        probe.AsInt = this.AsInt;
        if (probe.stringValue == this.stringValue) {
            writer.Write((byte)8);
            writer.Write(AsInt);
        } else {
            probe.AsFloat = AsFloat;
            if (probe.stringValue == this.stringValue) {
                writer.Write((byte)6);
                writer.Write(this.AsFloat);
            } else {
                probe.AsDouble = AsDouble;
                if (probe.stringValue == stringValue) {
                    writer.Write((byte)3);
                    writer.Write(AsDouble);
                } else {
                    probe.AsBool = AsBool;
                    if (probe.stringValue == stringValue) {
                        writer.Write((byte)7);
                        writer.Write(AsBool);
                    } else {
                        writer.Write((byte)0);
                        writer.Write(this.stringValue);
                    }
                }
            }
        }
    }

    public virtual string BuildHomeRunLabel()
    {
        // The suffix contains newline pairs, so the returned label spans several lines.
        return "UIHome_Run" + Escape (stringValue) + "示例工作室出品\n\n联系方式：support@studio.example";
    }

    public virtual string GetHomeText()
    {
        return stringValue;
    }

    /// <summary>
    /// Gives the quoted form whenever the node is printed or concatenated; it returns the same
    /// string as FormatQuoted.
    /// </summary>
    public override string ToString() {
        return "\"" + Escape (stringValue) + "\"";
    }

    public virtual void SetHomeText(string value)
    {
        stringValue = value;
    }

    public virtual string BuildAnswerKey()
    {
        // Joins a fixed prefix, the escaped value and a fixed key name with no separator.
        return "X2" + Escape (stringValue) + "answer";
    }

    /// <summary>
    /// Shared probing order with tags int 4, float 0, double 7, bool 8, string 2.
    /// </summary>
    public virtual void WriteTaggedAnswer(BinaryWriter writer)
    {
        ValueNode probe = new ValueNode(string.Empty);

        probe.AsInt = AsInt;
        if (probe.stringValue == stringValue) {
            writer.Write((byte)4);
            writer.Write(AsInt);
        } else {
            probe.AsFloat = AsFloat;
            if (probe.stringValue == stringValue) {
                writer.Write((byte)0);
                writer.Write(this.AsFloat);
            } else {
                probe.AsDouble = AsDouble;
                if (probe.stringValue == stringValue) {
                    writer.Write((byte)7);
                    writer.Write(this.AsDouble);
                } else {
                    probe.AsBool = AsBool;
                    if (probe.stringValue == stringValue) {
                        writer.Write((byte)8);
                        writer.Write(AsBool);
                    } else {
                        writer.Write((byte)2);
                        writer.Write(stringValue);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shared probing order with tags int 1, float 5, double 8, bool 6, string 4.
    /// </summary>
    public virtual void WriteTaggedChoice(BinaryWriter writer)
    {
        ValueNode probe = new ValueNode(string.Empty);

        probe.AsInt = this.AsInt;
        if (probe.stringValue == this.stringValue) {
            writer.Write((byte)1);
            writer.Write(AsInt);
        } else {
            probe.AsFloat = AsFloat;
            if (probe.stringValue == stringValue) {
                writer.Write((byte)5);
                writer.Write(AsFloat);
            } else {
                probe.AsDouble = AsDouble;
                if (probe.stringValue == stringValue) {
                    writer.Write((byte)8);
                    writer.Write(AsDouble);
                } else {
                    probe.AsBool = AsBool;
                    if (probe.stringValue == stringValue) {
                        writer.Write((byte)6);
                        writer.Write(AsBool);
                    } else {
                        writer.Write((byte)4);
                        writer.Write(this.stringValue);
                    }
                }
            }
        }
    }

    public virtual void SetChoiceText(string value)
    {
        stringValue = value;
    }

    /// <summary>
    /// Shared probing order with tags int 8, float 7, double 3, bool 4, string 6.
    /// </summary>
    public virtual void WriteTaggedOption(BinaryWriter writer)
    {
        ValueNode probe = new ValueNode(string.Empty);

        probe.AsInt = this.AsInt;
        if (probe.stringValue == this.stringValue) {
            writer.Write((byte)8);
            writer.Write(AsInt);
        } else {
            probe.AsFloat = AsFloat;
            if (probe.stringValue == stringValue) {
                writer.Write((byte)7);
                writer.Write(AsFloat);
            } else {
                probe.AsDouble = AsDouble;
                if (probe.stringValue == stringValue) {
                    writer.Write((byte)3);
                    writer.Write(AsDouble);
                } else {
                    probe.AsBool = this.AsBool;
                    if (probe.stringValue == stringValue) {
                        writer.Write((byte)4);
                        writer.Write(AsBool);
                    } else {
                        writer.Write((byte)6);
                        writer.Write(this.stringValue);
                    }
                }
            }
        }
    }

    public virtual string BuildNewsUrl(string input)
    {
        // The prefix's {0} placeholder is left in place; the escaped value is appended after the
        // query string rather than put in the placeholder.
        return "http://www.robotkids.example/News/view/{0}/?view=inapp" + Escape (stringValue) + "002";
    }

    public virtual string GetNewsText()
    {
        return stringValue;
    }

    /// <summary>
    /// Shared probing order with tags int 4, float 5, double 3, bool 1, string 6.
    /// </summary>
    public virtual void WriteTaggedNews(BinaryWriter writer)
    {
        ValueNode probe = new ValueNode(string.Empty);

        probe.AsInt = this.AsInt;
        if (probe.stringValue == this.stringValue) {
            writer.Write((byte)4);
            writer.Write(AsInt);
        } else {
            probe.AsFloat = AsFloat;
            if (probe.stringValue == stringValue) {
                writer.Write((byte)5);
                writer.Write(AsFloat);
            } else {
                probe.AsDouble = AsDouble;
                if (probe.stringValue == stringValue) {
                    writer.Write((byte)3);
                    writer.Write(AsDouble);
                } else {
                    probe.AsBool = AsBool;
                    if (probe.stringValue == stringValue) {
                        writer.Write((byte)1);
                        writer.Write(AsBool);
                    } else {
                        writer.Write((byte)6);
                        writer.Write(this.stringValue);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shared probing order with tags int 4, float 7, double 5, bool 3, string 6.
    /// </summary>
    public virtual void WriteTaggedDetail(BinaryWriter writer)
    {
        ValueNode probe = new ValueNode(string.Empty);

        probe.AsInt = AsInt;
        if (probe.stringValue == this.stringValue) {
            writer.Write((byte)4);
            writer.Write(AsInt);
        } else {
            probe.AsFloat = this.AsFloat;
            if (probe.stringValue == this.stringValue) {
                writer.Write((byte)7);
                writer.Write(AsFloat);
            } else {
                probe.AsDouble = AsDouble;
                if (probe.stringValue == stringValue) {
                    writer.Write((byte)5);
                    writer.Write(AsDouble);
                } else {
                    probe.AsBool = AsBool;
                    if (probe.stringValue == stringValue) {
                        writer.Write((byte)3);
                        writer.Write(AsBool);
                    } else {
                        writer.Write((byte)6);
                        writer.Write(stringValue);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Stores the value through the base-class AsInt setter, so the text kept is whatever that
    /// setter writes for the integer.
    /// </summary>
    public ValueNode(int value)
    {
        AsInt = value;
    }

    public virtual void SetCounterText(string value)
    {
        stringValue = value;
    }

    public virtual string BuildInitBluetoothCommand(string input)
    {
        // The result starts with a carriage-return character, then the escaped value and a fixed
        // command name.
        return "\r" + Escape (stringValue) + "InitBluetooth";
    }

    public virtual string BuildJsonParseError(string input)
    {
        // Joins a fixed parse-error message, the escaped value and a fixed word with no separator.
        return "JSON Parse: Too many closing brackets" + Escape (stringValue) + "firstrun";
    }

    public virtual string GetCounterText()
    {
        return stringValue;
    }

    public virtual string BuildCourseUrl()
    {
        // Places the escaped value between a fixed root name and a path segment that starts with a
        // slash.
        return "UIFixedWidowRoot" + Escape (stringValue) + "/course";
    }

    /// <summary>
    /// Shared probing order with tags int 3, float 6, double 2, bool 0, string 8.
    /// </summary>
    public virtual void WriteTaggedCourse(BinaryWriter writer)
    {
        ValueNode probe = new ValueNode(string.Empty);

        probe.AsInt = this.AsInt;
        if (probe.stringValue == this.stringValue) {
            writer.Write((byte)3);
            writer.Write(this.AsInt);
        } else {
            probe.AsFloat = AsFloat;
            if (probe.stringValue == stringValue) {
                writer.Write((byte)6);
                writer.Write(AsFloat);
            } else {
                probe.AsDouble = this.AsDouble;
                if (probe.stringValue == stringValue) {
                    writer.Write((byte)2);
                    writer.Write(this.AsDouble);
                } else {
                    probe.AsBool = this.AsBool;
                    if (probe.stringValue == stringValue) {
                        writer.Write((byte)0);
                        writer.Write(this.AsBool);
                    } else {
                        writer.Write((byte) 8);
                        writer.Write(this.stringValue);
                    }
                }
            }
        }
    }

    public virtual string GetCourseText()
    {
        return stringValue;
    }

    public virtual string GetActionText()
    {
        return stringValue;
    }

    public virtual string BuildActionSelectionLabel()
    {
        // Wraps the escaped value between two non-ASCII literals with no spaces added.
        return "选择动作" + Escape (stringValue) + "的";
    }

    public virtual void SetActionText(string value)
    {
        stringValue = value;
    }

    public virtual string BuildKindLabel()
    {
        // The suffix "\\f" in source is two characters, a backslash and the letter f, not a
        // form-feed character.
        return "Kind" + Escape (stringValue) + "\\f";
    }
}
