#!/usr/bin/env python3
# Writes src/Requirements/Properties/Resources.resx: ptrLexerLiteralMatches (each token's literal
# text, read from the lexer rules in src/ptrLexer*.cs) and ptrParserLookaheadDFAs (the tokens that
# may start each parser rule of ptr.g, space-separated). Run from this folder: python3 tables.py
import re, glob
from xml.sax.saxutils import escape

literals = {}
for path in glob.glob('../src/*tr[LP]*exer*.cs'):
    for name, body in re.findall(r'public void m(\w+)\(\)(.*?)(?=public void m|\Z)', open(path).read(), re.S):
        one = re.findall(r'MatchLiteral\(\w+, "((?:[^"\\]|\\.)*)"\)', body)
        texts = re.findall(r'Match\(@?"([^"]*)"\)', body) + re.findall(r"Match\('(\\?.)'\)", body)
        if one:
            literals[name] = one[0].replace('\\"', '"')
        elif len(texts) == 1 and not re.search(r'MatchRange|Consume\(\)|\bm[A-Z_]+\(\)', body):
            literals[name] = texts[0].replace('\\', '')

grammar = re.sub(r'/\*.*?\*/|//[^\n]*', '', open('ptr.g').read(), flags=re.S)
grammar = grammar[grammar.index('public ptr'):]
def strip_rewrites(body):
    # Drops each '-> rewrite' up to the end of its alternative.
    out, i, skipping, depth = [], 0, False, 0
    while i < len(body):
        c = body[i]
        if not skipping and body.startswith('->', i):
            skipping, depth, i = True, 0, i + 2; continue
        if skipping:
            if c == '(':
                depth += 1
            elif c == ')' and depth > 0:
                depth -= 1
            elif c in ')|' and depth == 0:
                skipping = False; out.append(c)
            i += 1; continue
        out.append(c); i += 1
    return ''.join(out)

rules = {}
for name, body in re.findall(r'(?:public\s+)?(\w+)(?:\s+returns\s*\[[^\]]*\])?\s*(?:options\s*\{[^}]*\}\s*)?:(.*?);\s*(?=\n\S|\Z)', grammar, re.S):
    body = re.sub(r'\{[^{}]*\}\?(=>)?|\{[^{}]*\}|options\s*\{[^}]*\}\s*:', ' ', body)
    body = strip_rewrites(body)
    rules[name] = re.findall(r'\(|\)|\||[*+?]|[A-Za-z_]\w*', re.sub(r'\w+=|[\^!]', ' ', body))

def first(tokens, seen):
    # FIRST set of a sequence, and whether it can be empty.
    result, i = set(), 0
    def alternatives(i):
        alts, cur, depth = [], [], 0
        while True:
            t = tokens[i]
            if t == '(':
                depth += 1
            elif t == ')':
                if depth == 0:
                    alts.append(cur); return alts, i
                depth -= 1
            elif t == '|' and depth == 0:
                alts.append(cur); cur = []; i += 1; continue
            cur.append(t); i += 1
    while i < len(tokens):
        t = tokens[i]
        if t == '(':
            alts, end = alternatives(i + 1)
            f, empty = set(), False
            for a in alts:
                fa, ea = first(a, seen); f |= fa; empty |= ea
            i = end + 1
        else:
            f, empty = (set([t]), False) if t[0].isupper() else rule_first(t, seen)
            i += 1
        if i < len(tokens) and tokens[i] in '*?':
            empty = True; i += 1
        elif i < len(tokens) and tokens[i] == '+':
            i += 1
        result |= f
        if not empty:
            return result, False
    return result, True

def rule_first(name, seen):
    if name in seen:
        return set(), False
    tokens = rules[name]
    alts, cur, depth = [], [], 0
    f, empty = set(), False
    for t in tokens + ['|']:
        if t == '|' and depth == 0:
            fa, ea = first(cur, seen | {name}); f |= fa; empty |= ea; cur = []
        else:
            depth += (t == '(') - (t == ')'); cur.append(t)
    return f, empty

lits = ''.join('<Rule><Name>%s</Name><Text>%s</Text></Rule>' % (n, escape(t)) for n, t in sorted(literals.items()))
dfas = ''.join('<DFA><Name>%s</Name><Tokens>%s</Tokens></DFA>\n' % (r, ' '.join(sorted(rule_first(r, set())[0])))
               for r in rules)
entry = '  <data name="%s" xml:space="preserve">\n    <value><![CDATA[%s]]></value>\n  </data>\n'
open('../src/Requirements/Properties/Resources.resx', 'w').write(
    '<?xml version="1.0" encoding="utf-8"?>\n<root>\n'
    '  <resheader name="resmimetype"><value>text/microsoft-resx</value></resheader>\n'
    '  <resheader name="version"><value>2.0</value></resheader>\n'
    '  <resheader name="reader"><value>System.Resources.ResXResourceReader, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089</value></resheader>\n'
    '  <resheader name="writer"><value>System.Resources.ResXResourceWriter, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089</value></resheader>\n'
    + entry % ('ptrLexerLiteralMatches', '<Literals>' + lits + '</Literals>')
    + entry % ('ptrParserLookaheadDFAs', '<LookaheadDFAs>' + dfas + '</LookaheadDFAs>')
    + '</root>\n')
print(len(literals), 'literals,', len(rules), 'rules')
