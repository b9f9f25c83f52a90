#!/usr/bin/env bash
# Makes OUT/Resource.designer.cs, the class WelneRel.Forms.Droid.Resource, from Resources/ with aapt, as the
# Xamarin.Android build does: aapt gets the files under lowercased names, C# keeps each file's own case, and the
# string texts go into the Android stand-in's resource table. aapt resolves android: attributes against
# stubs/Android/FrameworkRes (no android.jar here). Usage: resource-designer.sh OUT
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
out=$1
framework=$here/../stubs/Android/FrameworkRes
rm -rf "$out/res" "$out/aapt"
mkdir -p "$out/aapt"
for f in "$here"/Resources/*/*; do
	dir=$out/res/$(basename "$(dirname "$f")")
	name=$(basename "$f")
	mkdir -p "$dir"
	cp "$f" "$dir/${name,,}"
done
aapt package -f -x -M "$framework/AndroidManifest.xml" -S "$framework/res" -F "$out/framework-res.apk"
aapt package -f -m -M "$here/AndroidManifest.xml" -S "$out/res" -I "$out/framework-res.apk" -J "$out/aapt"
for f in "$here"/Resources/*/*; do n=$(basename "${f%.*}"); echo "${n,,} $n"; done > "$out/names.txt"
awk '
	FILENAME ~ /names.txt$/ { name[$1] = $2; next }
	FILENAME ~ /strings.xml$/ {
		if (match($0, /<string name="[^"]*">.*<\/string>/)) {
			split($0, p, /name="|">|<\/string>/); gsub(/"/, "\\\"", p[3]); text[p[2]] = p[3]
		}
		next
	}
	/public final class R / { print "// Made by resource-designer.sh from Resources/ through aapt; not to be edited.\nnamespace WelneRel.Forms.Droid\n{\n\tpublic partial class Resource\n\t{"; next }
	/public static final class / {
		cls = $5; csClass = cls == "attr" ? "Attribute" : toupper(substr(cls, 1, 1)) substr(cls, 2)
		print "\t\tpublic partial class " csClass "\n\t\t{"; next
	}
	/ int [A-Za-z0-9_]+=0x/ {
		split($NF, v, /[=;]/); field = v[1] in name && cls ~ /^(drawable|layout|raw)$/ ? name[v[1]] : v[1]
		print "\t\t\tpublic static int " field " = " v[2] ";"; fields[++count] = v[1]; next
	}
	/^    }/ {
		if (cls == "string") {
			print "\n\t\t\tstatic String()\n\t\t\t{"
			for (i = 1; i <= count; i++) print "\t\t\t\tglobal::Android.Content.Res.Resources.Strings[" fields[i] "] = \"" text[fields[i]] "\";"
			print "\t\t\t}"
		}
		print "\t\t}"; cls = ""; count = 0; next
	}
	/^}/ { print "\t}\n}" }
' "$out/names.txt" "$here"/Resources/values/strings.xml "$(find "$out/aapt" -name R.java)" > "$out/Resource.designer.cs"
